<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_StockStatus_Upload (table Towary): the product's stock, managed
     by the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <Product>
      <guid><xsl:value-of select="@Guid"/></guid>
      <xsl:for-each select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]">
        <id><xsl:value-of select="."/></id>
      </xsl:for-each>
      <manage_stock>true</manage_stock>
      <stock_quantity><xsl:value-of select="format-number(Stan, '0')"/></stock_quantity>
    </Product>
  </xsl:template>
</xsl:stylesheet>
