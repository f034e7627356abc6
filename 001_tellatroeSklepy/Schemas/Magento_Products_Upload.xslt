<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_Products_Upload (table Towary): a product as the Magento product to save (SKU: its relation to the shop, else its code); its attachments shown on the net are its images (the first the main one); guid names the product. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/Towar">
    <CatalogDataProductInterface>
      <guid><xsl:value-of select="@Guid"/></guid>
      <m:sku><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem] | Kod[not(../RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem])]"/></m:sku>
      <m:name><xsl:value-of select="Nazwa"/></m:name>
      <m:price><xsl:value-of select="CenaPodstawowa"/></m:price>
      <m:status>1</m:status>
      <m:visibility>4</m:visibility>
      <m:typeId>simple</m:typeId>
      <m:mediaGalleryEntries>
        <xsl:for-each select="Zalaczniki">
          <m:item>
            <m:mediaType>image</m:mediaType>
            <m:label><xsl:value-of select="Name"/></m:label>
            <m:position><xsl:value-of select="position()"/></m:position>
            <m:disabled>false</m:disabled>
            <m:types><xsl:if test="position() = 1"><m:item>image</m:item><m:item>small_image</m:item><m:item>thumbnail</m:item></xsl:if></m:types>
            <m:content>
              <m:base64EncodedData><xsl:value-of select="Data"/></m:base64EncodedData>
              <m:type>image/jpeg</m:type>
              <m:name><xsl:value-of select="Name"/></m:name>
            </m:content>
          </m:item>
        </xsl:for-each>
      </m:mediaGalleryEntries>
    </CatalogDataProductInterface>
  </xsl:template>
</xsl:stylesheet>
