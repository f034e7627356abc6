<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_ShipmentStatus_Upload (table DokHandlowe): an order linked to the shop
     as its order carrier with the document's carrier and tracking number. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/*">
    <order_carrier>
      <id_order><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></id_order>
      <id_carrier><xsl:value-of select="DostawaZewn"/></id_carrier>
      <tracking_number><xsl:value-of select="ListPrzewozowy"/></tracking_number>
    </order_carrier>
  </xsl:template>
</xsl:stylesheet>
