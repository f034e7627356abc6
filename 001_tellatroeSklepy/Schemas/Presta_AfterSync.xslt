<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_AfterSync (table ZadaniaZewnSynch): deletes the synchronisation tasks
     that a PrestaShop job carried, found by row, action, table and shop (by the row's shop id instead
     of the row where the job names only that); a row added to the shop gets its link to the shop, a
     product deleted from it loses that link. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch">
  <xsl:template match="/ZadaniaSynchronizacji">
    <Rows>
      <xsl:for-each select="ZadanieSynchronizacji">
        <ZadanieZewnSynch Delete="true">
          <xsl:attribute name="Key"><xsl:choose><xsl:when test="Zapis != ''">Zapis</xsl:when><xsl:otherwise>ZapisZewn</xsl:otherwise></xsl:choose> Akcja ZapisTabela SystemZewn</xsl:attribute>
          <Zapis><xsl:value-of select="Zapis"/></Zapis>
          <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
          <Akcja><xsl:value-of select="Akcja"/></Akcja>
          <ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
          <SystemZewn><xsl:value-of select="SystemZewn"/></SystemZewn>
          <xsl:if test="Akcja = 'Add'">
            <RelacjaZewn SystemZewn="{SystemZewn}" ZapisTabela="{Tabela}" Zapis="{Zapis}"><xsl:value-of select="ZapisZewn"/></RelacjaZewn>
          </xsl:if>
        </ZadanieZewnSynch>
        <xsl:if test="Akcja = 'Delete' and Tabela = 'Towary'">
          <RelacjaZewn Table="RelacjeZewn" Key="ZapisZewn ZapisTabela SystemZewn" Delete="true">
            <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
            <ZapisTabela>Towary</ZapisTabela>
            <SystemZewn><xsl:value-of select="SystemZewn"/></SystemZewn>
          </RelacjaZewn>
        </xsl:if>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
