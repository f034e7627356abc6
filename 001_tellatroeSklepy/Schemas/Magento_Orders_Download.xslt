<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_Orders_Download (table DokHandlowe): Magento orders into customer orders found by number (the increment id) or added, linked to the shop by the order id, with its shipping method and an item per ordered product (found by its code, the SKU). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/SalesDataOrderSearchResultInterface">
    <Rows>
      <xsl:for-each select="m:items/m:item">
        <DokumentHandlowy Key="Numer">
          <Numer><xsl:value-of select="m:incrementId"/></Numer>
          <Kategoria>ZamowienieOdbiorcy</Kategoria>
          <StatusZewn><xsl:value-of select="m:status"/></StatusZewn>
          <DostawaZewn><xsl:value-of select="m:extensionAttributes/m:shippingAssignments/m:item/m:shipping/m:method"/></DostawaZewn>
          <RelacjaZewn SystemZewn="{$EXTERNAL_PARAM_ExternalSystem}"><xsl:value-of select="m:entityId"/></RelacjaZewn>
        </DokumentHandlowy>
        <xsl:variable name="numer" select="m:incrementId"/>
        <xsl:for-each select="m:items/m:item">
          <PozycjaDokHandlowego Table="PozycjeDokHan" Key="Dokument.Numer,Towar.Kod">
            <Dokument.Numer><xsl:value-of select="$numer"/></Dokument.Numer><Towar.Kod><xsl:value-of select="m:sku"/></Towar.Kod>
            <Dokument Key="Numer"><Numer><xsl:value-of select="$numer"/></Numer></Dokument>
            <Towar Key="Kod"><Kod><xsl:value-of select="m:sku"/></Kod></Towar>
            <Ilosc><xsl:value-of select="m:qtyOrdered"/></Ilosc>
          </PozycjaDokHandlowego>
        </xsl:for-each>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
