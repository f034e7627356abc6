<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_ShipmentStatus_Upload (table DokHandlowe): a trade document as the shipment of the Magento order of its relation, with its tracking number. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/DokumentHandlowy">
    <SalesShipOrderV1ExecuteRequest>
      <s:orderId><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></s:orderId>
      <s:notify>true</s:notify>
      <xsl:if test="string(ListPrzewozowy)">
        <s:tracks><s:item><s:trackNumber><xsl:value-of select="ListPrzewozowy"/></s:trackNumber><s:title><xsl:value-of select="DostawaZewn"/></s:title><s:carrierCode>custom</s:carrierCode></s:item></s:tracks>
      </xsl:if>
    </SalesShipOrderV1ExecuteRequest>
  </xsl:template>
</xsl:stylesheet>
