<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_AttributeDefs_Upload (table FeatureDefs): a feature definition of products as a Magento text attribute (code: the lower-case name without spaces); guid names the definition. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="FeatureDefs"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/FeatureDefinition">
    <CatalogDataProductAttributeInterface>
      <guid><xsl:value-of select="@Guid"/></guid>
      <m:attributeCode><xsl:value-of select="translate(Name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ ', 'abcdefghijklmnopqrstuvwxyz_')"/></m:attributeCode>
      <m:frontendInput>text</m:frontendInput>
      <m:defaultFrontendLabel><xsl:value-of select="Name"/></m:defaultFrontendLabel>
    </CatalogDataProductAttributeInterface>
  </xsl:template>
</xsl:stylesheet>
