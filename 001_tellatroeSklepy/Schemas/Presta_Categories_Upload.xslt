<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Categories_Upload (table SystemyZewn): the shop's product groups as
     top-level categories named in language 1, with the shop id of each linked one (an empty <id/>
     for a new one) and the configuration element as Internal. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="SystemyZewn">
  <xsl:template match="/*">
    <categories>
      <guid><xsl:value-of select="@Guid"/></guid>
      <xsl:for-each select="ElementySysZewn[contains(' GrupaTowarow Grupa KategorieProduktow KategorieProduktu KategoriaArtykułów ', concat(' ', Rodzaj, ' '))]">
        <CategoryProxy>
          <id><xsl:value-of select="ElementZewn"/></id>
          <name><language id="1"><xsl:value-of select="Nazwa"/></language></name>
          <Internal>
            <Id><xsl:value-of select="@ID"/></Id>
            <ParentId>0</ParentId>
            <Value><xsl:value-of select="Nazwa"/></Value>
            <Path><xsl:value-of select="Nazwa"/></Path>
          </Internal>
        </CategoryProxy>
      </xsl:for-each>
    </categories>
  </xsl:template>
</xsl:stylesheet>
