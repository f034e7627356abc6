<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Products_Delete (table ZadaniaZewnSynch): a Delete task of a product
     as the shop id of the deleted product, read from the product's link to the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch">
  <xsl:template match="/ZadanieZewnSynch">
    <DeleteProductRequestModel>
      <ExternalId><xsl:value-of select="ZapisZewn"/></ExternalId>
    </DeleteProductRequestModel>
  </xsl:template>
</xsl:stylesheet>
