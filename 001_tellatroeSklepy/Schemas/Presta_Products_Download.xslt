<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Products_Download (table Towary): a shop product as a product found
     by its code (the shop's reference) or added, named in the shop's first language, with its link to
     the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/product">
    <Towar Key="Kod">
      <Kod><xsl:value-of select="reference"/></Kod>
      <Nazwa><xsl:value-of select="name/language[1]"/></Nazwa>
      <EAN><xsl:value-of select="ean13"/></EAN>
      <RelacjaZewn SystemZewn="{$EXTERNAL_PARAM_ExternalSystem}"><xsl:value-of select="id"/></RelacjaZewn>
    </Towar>
  </xsl:template>
</xsl:stylesheet>
