<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_Products_Download (table Towary): a Magento product into a Towar found by its code (the SKU) or added, linked to the shop. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/CatalogDataProductInterface">
    <Towar Key="Kod">
      <Kod><xsl:value-of select="m:sku"/></Kod>
      <Nazwa><xsl:value-of select="m:name"/></Nazwa>
      <xsl:if test="m:price"><CenaPodstawowa><xsl:value-of select="m:price"/></CenaPodstawowa></xsl:if>
      <RelacjaZewn SystemZewn="{$EXTERNAL_PARAM_ExternalSystem}"><xsl:value-of select="m:sku"/></RelacjaZewn>
    </Towar>
  </xsl:template>
</xsl:stylesheet>
