<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Producers_Upload (table SystemyZewn): the shop's producers as
     manufacturers, with the shop id of each linked one (an empty <id/> for a new one) and the
     configuration element as Internal. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="SystemyZewn">
  <xsl:template match="/*">
    <manufacturers>
      <xsl:for-each select="ElementySysZewn[Rodzaj = 'Producent' or Rodzaj = 'ProducenciProduktow']">
        <manufacturer>
          <id><xsl:value-of select="ElementZewn"/></id>
          <name><xsl:value-of select="Nazwa"/></name>
          <active>1</active>
          <Internal>
            <Id><xsl:value-of select="@ID"/></Id>
            <Value><xsl:value-of select="Nazwa"/></Value>
          </Internal>
        </manufacturer>
      </xsl:for-each>
    </manufacturers>
  </xsl:template>
</xsl:stylesheet>
