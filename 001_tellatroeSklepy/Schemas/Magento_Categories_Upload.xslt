<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_Categories_Upload (table SystemyZewn): the shop's product groups (configuration elements) as the flat list of categories to create under the root (Id: the shop's id when linked); the kind of element has several names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="SystemyZewn"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/*">
    <ArrayOfCategoryForCreationDto>
      <xsl:for-each select="ElementySysZewn[contains(' GrupaTowarow Grupa KategorieProduktow KategorieProduktu KategoriaArtykułów ', concat(' ', Rodzaj, ' ')) and Nazwa]">
        <CategoryForCreationDto>
          <Id><xsl:value-of select="ElementZewn"/></Id>
          <Internal><Id><xsl:value-of select="@ID"/></Id><ParentId>0</ParentId><Value><xsl:value-of select="Nazwa"/></Value><Path><xsl:value-of select="Nazwa"/></Path></Internal>
          <IncludeInMenu>true</IncludeInMenu><IncludeInMenuSpecified>true</IncludeInMenuSpecified>
          <IsActive>true</IsActive><IsActiveSpecified>true</IsActiveSpecified>
          <Name><xsl:value-of select="Nazwa"/></Name>
          <ParentIdSpecified>true</ParentIdSpecified>
        </CategoryForCreationDto>
      </xsl:for-each>
    </ArrayOfCategoryForCreationDto>
  </xsl:template>
</xsl:stylesheet>
