<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Magento_AfterSync (table ZadaniaZewnSynch): the tasks that a job carried, deleted: found by action, table, shop and row (or the external id of the row's relation); an added row is linked to the shop, a deleted product loses its link. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch"
    xmlns:m="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1" xmlns:s="http://203.0.113.20/magento22/soap/default?services=salesShipOrderV1" exclude-result-prefixes="def s">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/ZadaniaSynchronizacji">
    <Rows>
      <xsl:for-each select="ZadanieSynchronizacji">
        <xsl:choose>
          <xsl:when test="string(Zapis) != ''">
            <ZadanieZewnSynch Key="Akcja,ZapisTabela,SystemZewn.Symbol,Zapis" Delete="true">
              <Akcja><xsl:value-of select="Akcja"/></Akcja><ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
              <SystemZewn.Symbol><xsl:value-of select="SystemZewn"/></SystemZewn.Symbol><Zapis><xsl:value-of select="Zapis"/></Zapis>
            </ZadanieZewnSynch>
          </xsl:when>
          <xsl:otherwise>
            <ZadanieZewnSynch Key="Akcja,ZapisTabela,SystemZewn.Symbol,ZapisZewn" Delete="true">
              <Akcja><xsl:value-of select="Akcja"/></Akcja><ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
              <SystemZewn.Symbol><xsl:value-of select="SystemZewn"/></SystemZewn.Symbol><ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
            </ZadanieZewnSynch>
          </xsl:otherwise>
        </xsl:choose>
        <xsl:if test="Akcja = 'Add' and string(Zapis) != '' and string(ZapisZewn) != ''">
          <RelacjaZewn Table="RelacjeZewn" Key="SystemZewn.Symbol,Zapis">
            <SystemZewn Key="Symbol"><Symbol><xsl:value-of select="SystemZewn"/></Symbol></SystemZewn>
            <SystemZewn.Symbol><xsl:value-of select="SystemZewn"/></SystemZewn.Symbol><Zapis><xsl:value-of select="Zapis"/></Zapis>
            <ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela><ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
          </RelacjaZewn>
        </xsl:if>
        <xsl:if test="Akcja = 'Delete' and Tabela = 'Towary'">
          <RelacjaZewn Table="RelacjeZewn" Key="SystemZewn.Symbol,ZapisTabela,ZapisZewn" Delete="true">
            <SystemZewn.Symbol><xsl:value-of select="SystemZewn"/></SystemZewn.Symbol><ZapisTabela>Towary</ZapisTabela><ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
          </RelacjaZewn>
        </xsl:if>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
