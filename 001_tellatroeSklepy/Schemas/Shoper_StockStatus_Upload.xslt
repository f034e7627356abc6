<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_StockStatus_Upload (table Towary): a linked product's stock for the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <ProductStockForUpdateDto>
      <Guid><xsl:value-of select="@Guid"/></Guid>
      <product_id><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem][1]"/></product_id>
      <stock><stock><xsl:value-of select="Stan"/></stock></stock>
    </ProductStockForUpdateDto>
  </xsl:template>
</xsl:stylesheet>
