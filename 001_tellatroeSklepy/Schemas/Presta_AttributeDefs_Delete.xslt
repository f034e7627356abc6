<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_AttributeDefs_Delete (table ZadaniaZewnSynch): a Delete task of a
     feature definition as the shop id of the feature, read from the definition's link to the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch">
  <xsl:template match="/ZadanieZewnSynch">
    <DeleteAttributeRequestModel>
      <ExternalId><xsl:value-of select="ZapisZewn"/></ExternalId>
    </DeleteAttributeRequestModel>
  </xsl:template>
</xsl:stylesheet>
