<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Products_Download (table Towary): a shop's product into a new Towar linked to it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/ProductDtoDownload">
    <Towar>
      <Kod><xsl:value-of select="code"/></Kod>
      <Nazwa><xsl:value-of select="translations/item[1]/value/TranslationForCreationDto/name"/></Nazwa>
      <EAN><xsl:value-of select="ean"/></EAN>
      <xsl:if test="string(stock/price)"><CenaPodstawowa><xsl:value-of select="stock/price"/></CenaPodstawowa></xsl:if>
      <xsl:if test="string(stock/stock)"><Stan><xsl:value-of select="stock/stock"/></Stan></xsl:if>
      <RelacjaZewn SystemZewn="{$EXTERNAL_PARAM_ExternalSystem}"><xsl:value-of select="product_id"/></RelacjaZewn>
    </Towar>
  </xsl:template>
</xsl:stylesheet>
