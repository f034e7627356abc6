<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Orders_Upload (table DokHandlowe): a linked order's status for the shop (none when the document has no numeric status). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/DokumentHandlowy">
    <UpdateOrderDto>
      <xsl:if test="number(StatusZewn) = number(StatusZewn)"><status_id><xsl:value-of select="StatusZewn"/></status_id></xsl:if>
      <order_id><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem][1]"/></order_id>
    </UpdateOrderDto>
  </xsl:template>
</xsl:stylesheet>
