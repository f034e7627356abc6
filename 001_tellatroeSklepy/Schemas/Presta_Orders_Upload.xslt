<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Orders_Upload (table DokHandlowe): an order linked to the shop as its
     new state (the document's shop status) with no changed rows. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/*">
    <order_history>
      <date_add/>
      <id_order><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></id_order>
      <id_order_state><xsl:value-of select="StatusZewn"/></id_order_state>
      <order_rows/>
    </order_history>
  </xsl:template>
</xsl:stylesheet>
