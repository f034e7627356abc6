<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_Products_Delete (table ZadaniaZewnSynch): the external id of
     the product that a Delete task names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch">
  <xsl:template match="/ZadanieZewnSynch">
    <DeleteProductRequestModel>
      <ExternalId><xsl:value-of select="ZapisZewn"/></ExternalId>
    </DeleteProductRequestModel>
  </xsl:template>
</xsl:stylesheet>
