<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Categories_Upload (table SystemyZewn): the shop's product groups (paths such as A\B) with their parents and, once sent, their ids in the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="SystemyZewn" exclude-result-prefixes="def">
  <xsl:template match="/*">
    <categories>
      <xsl:for-each select="ElementySysZewn[contains('|GrupaTowarow|Grupa|KategorieProduktow|KategorieProduktu|KategoriaArtykułów|', concat('|', Rodzaj, '|'))]">
        <xsl:variable name="name"><xsl:call-template name="last"><xsl:with-param name="path" select="Nazwa"/></xsl:call-template></xsl:variable>
        <xsl:variable name="parent" select="substring(Nazwa, 1, string-length(Nazwa) - string-length($name) - 1)"/>
        <CategoryProxy>
          <order>0</order>
          <translations>
            <item>
              <key><string>pl_PL</string></key>
              <value><TranslationForCreationDto><name><xsl:value-of select="$name"/></name><active>1</active></TranslationForCreationDto></value>
            </item>
          </translations>
          <Id><xsl:value-of select="ElementZewn"/></Id>
          <Internal>
            <Id><xsl:value-of select="@ID"/></Id>
            <ParentId>
              <xsl:choose>
                <xsl:when test="../ElementySysZewn[contains('|GrupaTowarow|Grupa|KategorieProduktow|KategorieProduktu|KategoriaArtykułów|', concat('|', Rodzaj, '|')) and Nazwa = $parent]"><xsl:value-of select="../ElementySysZewn[contains('|GrupaTowarow|Grupa|KategorieProduktow|KategorieProduktu|KategoriaArtykułów|', concat('|', Rodzaj, '|')) and Nazwa = $parent]/@ID"/></xsl:when>
                <xsl:otherwise>0</xsl:otherwise>
              </xsl:choose>
            </ParentId>
            <Value><xsl:value-of select="$name"/></Value>
            <Path><xsl:value-of select="Nazwa"/></Path>
          </Internal>
        </CategoryProxy>
      </xsl:for-each>
    </categories>
  </xsl:template>
  <xsl:template name="last">
    <xsl:param name="path"/>
    <xsl:choose>
      <xsl:when test="contains($path, '\')"><xsl:call-template name="last"><xsl:with-param name="path" select="substring-after($path, '\')"/></xsl:call-template></xsl:when>
      <xsl:otherwise><xsl:value-of select="$path"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
