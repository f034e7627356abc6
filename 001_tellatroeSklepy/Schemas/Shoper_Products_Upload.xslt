<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Products_Upload (table Towary): a product to add or change in the shop, with its images (the first is the default) and, once linked, its id in the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <ProductDto>
      <Guid><xsl:value-of select="@Guid"/></Guid>
      <xsl:for-each select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem][1]">
        <product_id><xsl:value-of select="."/></product_id>
      </xsl:for-each>
      <code><xsl:value-of select="Kod"/></code>
      <ean><xsl:value-of select="EAN"/></ean>
      <Images>
        <xsl:for-each select="Zalaczniki">
          <ImageRequestDto>
            <name><xsl:value-of select="Name"/></name>
            <file><xsl:value-of select="Name"/></file>
            <content><xsl:value-of select="Data"/></content>
            <default><xsl:value-of select="position() = 1"/></default>
          </ImageRequestDto>
        </xsl:for-each>
      </Images>
      <stock>
        <price><xsl:value-of select="CenaPodstawowa"/></price>
        <stock><xsl:value-of select="Stan"/></stock>
      </stock>
      <translations>
        <item>
          <key><string>pl_PL</string></key>
          <value><TranslationForCreationDto><name><xsl:value-of select="Nazwa"/></name><active>1</active></TranslationForCreationDto></value>
        </item>
      </translations>
    </ProductDto>
  </xsl:template>
</xsl:stylesheet>
