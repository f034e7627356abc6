<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Products_Delete (table ZadaniaZewnSynch): the shop's id of a product whose Delete task is queued. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch" exclude-result-prefixes="def">
  <xsl:template match="/ZadanieZewnSynch">
    <DeleteProductRequestModel><ExternalId><xsl:value-of select="ZapisZewn"/></ExternalId></DeleteProductRequestModel>
  </xsl:template>
</xsl:stylesheet>
