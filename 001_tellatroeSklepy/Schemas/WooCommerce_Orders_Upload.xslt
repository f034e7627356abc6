<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_Orders_Upload (table DokHandlowe): the order header sent back
     to the shop, its status being the document's external status. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/DokumentHandlowy">
    <Order>
      <xsl:for-each select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]">
        <id><xsl:value-of select="."/></id>
      </xsl:for-each>
      <status><xsl:value-of select="StatusZewn"/></status>
    </Order>
  </xsl:template>
</xsl:stylesheet>
