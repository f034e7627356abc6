<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_Categories_Upload (table SystemyZewn): the shop's product
     groups as categories; a group's path "A\B" names category B under A. id is the category's
     external id once it is created. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="SystemyZewn">
  <!-- The kind of a product group has several names in the host's enumeration. -->
  <xsl:variable name="groups" select="'|GrupaTowarow|Grupa|KategorieProduktow|KategorieProduktu|KategoriaArtykułów|'"/>
  <xsl:template match="/*">
    <categories>
      <xsl:for-each select="ElementySysZewn[contains($groups, concat('|', Rodzaj, '|'))]">
        <xsl:variable name="path" select="Nazwa"/>
        <xsl:variable name="name"><xsl:call-template name="last"><xsl:with-param name="text" select="$path"/></xsl:call-template></xsl:variable>
        <xsl:variable name="parent" select="substring($path, 1, string-length($path) - string-length($name) - 1)"/>
        <ProductCategory>
          <id><xsl:value-of select="ElementZewn"/></id>
          <name><xsl:value-of select="$name"/></name>
          <Internal>
            <Id><xsl:value-of select="@ID"/></Id>
            <ParentId>
              <xsl:value-of select="../ElementySysZewn[contains($groups, concat('|', Rodzaj, '|')) and Nazwa = $parent]/@ID"/>
              <xsl:if test="not(../ElementySysZewn[contains($groups, concat('|', Rodzaj, '|')) and Nazwa = $parent])">0</xsl:if>
            </ParentId>
            <Value><xsl:value-of select="$path"/></Value>
            <Path><xsl:value-of select="$path"/></Path>
          </Internal>
        </ProductCategory>
      </xsl:for-each>
    </categories>
  </xsl:template>
  <xsl:template name="last">
    <xsl:param name="text"/>
    <xsl:choose>
      <xsl:when test="contains($text, '\')"><xsl:call-template name="last"><xsl:with-param name="text" select="substring-after($text, '\')"/></xsl:call-template></xsl:when>
      <xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
