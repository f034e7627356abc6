<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_Orders_Download (table DokHandlowe): the shop's orders into customer orders linked to them, with their items (products found by code). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe" exclude-result-prefixes="def">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/*">
    <Rows>
      <xsl:for-each select="OrderResponse">
        <DokumentHandlowy Key="Numer">
          <Numer><xsl:value-of select="Order/code"/></Numer>
          <Kategoria>ZamowienieOdbiorcy</Kategoria>
          <StatusZewn><xsl:value-of select="Order/status_id"/></StatusZewn>
          <DostawaZewn><xsl:value-of select="Order/shipping_id"/></DostawaZewn>
          <RelacjaZewn SystemZewn="{$EXTERNAL_PARAM_ExternalSystem}"><xsl:value-of select="Order/order_id"/></RelacjaZewn>
        </DokumentHandlowy>
        <xsl:for-each select="OrderProducts/OrderProduct">
          <PozycjaDokHandlowego Table="PozycjeDokHan" Key="Dokument.Numer,Towar.Kod">
            <Dokument.Numer><xsl:value-of select="../../Order/code"/></Dokument.Numer><Towar.Kod><xsl:value-of select="code"/></Towar.Kod>
            <Dokument Key="Numer"><Numer><xsl:value-of select="../../Order/code"/></Numer></Dokument>
            <Towar Key="Kod"><Kod><xsl:value-of select="code"/></Kod></Towar>
            <Ilosc><xsl:value-of select="quantity"/></Ilosc>
          </PozycjaDokHandlowego>
        </xsl:for-each>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
