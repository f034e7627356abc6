<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_StockStatus_Upload (table Towary): a product's stock as the Magento stock item to set by SKU (as in Magento_Products_Upload). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest>
      <m:productSku><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem] | Kod[not(../RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem])]"/></m:productSku>
      <m:stockItem>
        <m:qty><xsl:value-of select="Stan"/></m:qty>
        <m:isInStock><xsl:value-of select="Stan &gt; 0"/></m:isInStock>
      </m:stockItem>
    </CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest>
  </xsl:template>
</xsl:stylesheet>
