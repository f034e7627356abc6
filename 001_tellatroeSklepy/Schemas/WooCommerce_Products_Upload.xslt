<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_Products_Upload (table Towary): a product as the WooCommerce
     client sends it; id is the product's external id in the shop, the pictures are its attachments
     shown on the net. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <Product>
      <guid><xsl:value-of select="@Guid"/></guid>
      <xsl:for-each select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]">
        <id><xsl:value-of select="."/></id>
      </xsl:for-each>
      <name><xsl:value-of select="Nazwa"/></name>
      <sku><xsl:value-of select="Kod"/></sku>
      <global_unique_id><xsl:value-of select="EAN"/></global_unique_id>
      <regular_price><xsl:value-of select="CenaPodstawowa"/></regular_price>
      <images>
        <xsl:for-each select="Zalaczniki">
          <ProductImage>
            <name><xsl:value-of select="Name"/></name>
            <content><xsl:value-of select="Data"/></content>
          </ProductImage>
        </xsl:for-each>
      </images>
    </Product>
  </xsl:template>
</xsl:stylesheet>
