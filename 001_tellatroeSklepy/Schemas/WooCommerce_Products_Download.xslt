<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_Products_Download (table Towary): a shop product becomes a
     product found by code (= SKU, the shop's id when there is none) or added, with its pictures as
     attachments shown on the net. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:template match="/Product">
    <xsl:variable name="kod"><xsl:value-of select="sku"/><xsl:if test="not(string(sku))"><xsl:value-of select="id"/></xsl:if></xsl:variable>
    <Rows>
      <Towar Key="Kod">
        <Kod><xsl:value-of select="$kod"/></Kod>
        <Nazwa><xsl:value-of select="name"/></Nazwa>
        <xsl:if test="string(global_unique_id)"><EAN><xsl:value-of select="global_unique_id"/></EAN></xsl:if>
        <xsl:if test="string(regular_price)"><CenaPodstawowa><xsl:value-of select="regular_price"/></CenaPodstawowa></xsl:if>
        <xsl:if test="string(stock_quantity)"><Stan><xsl:value-of select="stock_quantity"/></Stan></xsl:if>
      </Towar>
      <xsl:for-each select="images/ProductImage">
        <Attachment Table="Attachments" Key="Parent Name">
          <Parent Table="Towary" Key="Kod"><Kod><xsl:value-of select="$kod"/></Kod></Parent>
          <Name><xsl:value-of select="name"/></Name>
          <Data><xsl:value-of select="content"/></Data>
          <WidocznyWSieci>true</WidocznyWSieci>
        </Attachment>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
