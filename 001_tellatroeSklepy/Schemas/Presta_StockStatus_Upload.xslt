<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_StockStatus_Upload (table Towary): the stock of a product linked to
     the shop, as the shop's stock_available of the product itself. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <stock_available>
      <id_product><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></id_product>
      <id_product_attribute>0</id_product_attribute>
      <quantity><xsl:value-of select="floor(Stan)"/></quantity>
      <depends_on_stock>0</depends_on_stock>
      <out_of_stock>2</out_of_stock>
    </stock_available>
  </xsl:template>
</xsl:stylesheet>
