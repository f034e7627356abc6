<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_AfterSync (table ZadaniaZewnSynch): the tasks a job carried are deleted (found by record, or by the record's external id); a record added to the shop gets its relation, a deleted product loses it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="ZadaniaZewnSynch" exclude-result-prefixes="def">
  <xsl:template match="/*">
    <Rows>
      <xsl:for-each select="ZadanieSynchronizacji">
        <xsl:choose>
          <xsl:when test="string(Zapis)">
            <ZadanieZewnSynch Key="Zapis,ZapisTabela,Akcja,SystemZewn.Symbol" Delete="true">
              <Zapis><xsl:value-of select="Zapis"/></Zapis><xsl:call-template name="task"/>
            </ZadanieZewnSynch>
          </xsl:when>
          <xsl:otherwise>
            <ZadanieZewnSynch Key="ZapisZewn,ZapisTabela,Akcja,SystemZewn.Symbol" Delete="true">
              <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn><xsl:call-template name="task"/>
            </ZadanieZewnSynch>
          </xsl:otherwise>
        </xsl:choose>
        <xsl:if test="Akcja = 'Add' and string(Zapis)">
          <RelacjaZewn Table="RelacjeZewn">
            <SystemZewn Key="Symbol"><Symbol><xsl:value-of select="SystemZewn"/></Symbol></SystemZewn>
            <ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
            <Zapis><xsl:value-of select="Zapis"/></Zapis>
            <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
          </RelacjaZewn>
        </xsl:if>
        <xsl:if test="Akcja = 'Delete' and Tabela = 'Towary'">
          <RelacjaZewn Table="RelacjeZewn" Key="ZapisZewn,ZapisTabela,SystemZewn.Symbol" Delete="true">
            <ZapisZewn><xsl:value-of select="ZapisZewn"/></ZapisZewn>
            <ZapisTabela>Towary</ZapisTabela>
            <SystemZewn.Symbol><xsl:value-of select="SystemZewn"/></SystemZewn.Symbol>
          </RelacjaZewn>
        </xsl:if>
      </xsl:for-each>
    </Rows>
  </xsl:template>
  <xsl:template name="task">
    <ZapisTabela><xsl:value-of select="Tabela"/></ZapisTabela>
    <Akcja><xsl:value-of select="Akcja"/></Akcja>
    <SystemZewn.Symbol><xsl:value-of select="SystemZewn"/></SystemZewn.Symbol>
  </xsl:template>
</xsl:stylesheet>
