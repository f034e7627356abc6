<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_AfterSync (table ZadaniaZewnSynch): the tasks that the client
     carried to the shop are deleted; an Add links the record to the shop's new id, a Delete drops
     that link. A task is named by its record, or by the record's external id when the client sends
     no record. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch">
  <xsl:template match="/">
    <Rows>
      <xsl:for-each select="*/ZadanieSynchronizacji">
        <ZadanieZewnSynch Delete="true">
          <xsl:attribute name="Key"><xsl:choose><xsl:when test="string(Zapis)">Zapis</xsl:when><xsl:otherwise>ZapisZewn</xsl:otherwise></xsl:choose> ZapisTabela Akcja SystemZewn</xsl:attribute>
          <Zapis><xsl:value-of select="Zapis"/></Zapis>
          <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
          <ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
          <Akcja><xsl:value-of select="Akcja"/></Akcja>
          <SystemZewn><xsl:value-of select="SystemZewn"/></SystemZewn>
        </ZadanieZewnSynch>
        <xsl:if test="Akcja = 'Add' or Akcja = 'Delete'">
          <RelacjaZewn Table="RelacjeZewn" Key="ZapisZewn ZapisTabela SystemZewn">
            <xsl:if test="Akcja = 'Delete'"><xsl:attribute name="Delete">true</xsl:attribute></xsl:if>
            <SystemZewn Key="Symbol"><Symbol><xsl:value-of select="SystemZewn"/></Symbol></SystemZewn>
            <ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
            <xsl:if test="Akcja = 'Add'"><Zapis><xsl:value-of select="Zapis"/></Zapis></xsl:if>
            <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
          </RelacjaZewn>
        </xsl:if>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
