<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_ShipmentStatus_Upload (table DokHandlowe): a linked order's parcel (tracking number, shipping method) for the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/DokumentHandlowy">
    <Parcel>
      <shipping_code><xsl:value-of select="ListPrzewozowy"/></shipping_code>
      <sent>1</sent>
      <order_id><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem][1]"/></order_id>
      <xsl:if test="string(DostawaZewn)"><shipping_id><xsl:value-of select="DostawaZewn"/></shipping_id></xsl:if>
    </Parcel>
  </xsl:template>
</xsl:stylesheet>
