<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_Orders_Upload (table DokHandlowe): a trade document's state as a comment on the Magento order of its relation, with its external status. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/DokumentHandlowy">
    <xsl:variable name="order" select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/>
    <SalesOrderManagementV1AddCommentRequest>
      <m:id><xsl:value-of select="$order"/></m:id>
      <m:statusHistory>
        <m:comment><xsl:value-of select="concat(Numer, ': ', Stan)"/></m:comment>
        <m:isCustomerNotified>1</m:isCustomerNotified>
        <m:isVisibleOnFront>1</m:isVisibleOnFront>
        <m:parentId><xsl:value-of select="$order"/></m:parentId>
        <m:status><xsl:value-of select="StatusZewn"/></m:status>
      </m:statusHistory>
    </SalesOrderManagementV1AddCommentRequest>
  </xsl:template>
</xsl:stylesheet>
