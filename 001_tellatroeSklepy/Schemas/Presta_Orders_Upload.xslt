<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Orders_Upload (table DokHandlowe): an order linked to the shop as its
     new state (the document's shop status) with its rows (the shop's product of each item and its quantity). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/*">
    <order_history>
      <date_add/>
      <id_order><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></id_order>
      <id_order_state><xsl:value-of select="StatusZewn"/></id_order_state>
      <order_rows>
        <xsl:for-each select="Pozycje[Towar/RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]]">
          <order_row>
            <product_id><xsl:value-of select="Towar/RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></product_id>
            <product_quantity><xsl:value-of select="Ilosc"/></product_quantity>
          </order_row>
        </xsl:for-each>
      </order_rows>
    </order_history>
  </xsl:template>
</xsl:stylesheet>
