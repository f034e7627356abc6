<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Producers_Upload (table SystemyZewn): the shop's producers with, once sent, their ids in the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="SystemyZewn" exclude-result-prefixes="def">
  <xsl:template match="/*">
    <producers>
      <xsl:for-each select="ElementySysZewn[Rodzaj = 'Producent' or Rodzaj = 'ProducenciProduktow']">
        <producer>
          <producer_id><xsl:value-of select="ElementZewn"/></producer_id>
          <name><xsl:value-of select="Nazwa"/></name>
          <Internal><Id><xsl:value-of select="@ID"/></Id><Value><xsl:value-of select="Nazwa"/></Value></Internal>
        </producer>
      </xsl:for-each>
    </producers>
  </xsl:template>
</xsl:stylesheet>
