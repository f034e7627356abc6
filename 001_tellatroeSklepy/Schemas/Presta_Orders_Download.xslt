<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Orders_Download (table DokHandlowe): each downloaded order as a
     customer order found by its reference or added, with the shop's status and carrier, its link
     to the shop and its items (goods found by code = the product's reference). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/*">
    <Rows>
      <xsl:for-each select="DownloadOrderRequestModel/Order">
        <DokumentHandlowy Key="Numer">
          <Numer><xsl:value-of select="reference"/></Numer>
          <Kategoria>ZamowienieOdbiorcy</Kategoria>
          <StatusZewn><xsl:value-of select="current_state"/></StatusZewn>
          <DostawaZewn><xsl:value-of select="id_carrier"/></DostawaZewn>
          <RelacjaZewn SystemZewn="{$EXTERNAL_PARAM_ExternalSystem}"><xsl:value-of select="id"/></RelacjaZewn>
        </DokumentHandlowy>
        <xsl:variable name="numer" select="reference"/>
        <xsl:for-each select="associations/order_rows/order_row">
          <PozycjaDokHandlowego Table="PozycjeDokHan" Key="Dokument.Numer,Towar.Kod">
            <Dokument.Numer><xsl:value-of select="$numer"/></Dokument.Numer><Towar.Kod><xsl:value-of select="product_reference"/></Towar.Kod>
            <Dokument Key="Numer"><Numer><xsl:value-of select="$numer"/></Numer></Dokument>
            <Towar Key="Kod"><Kod><xsl:value-of select="product_reference"/></Kod></Towar>
            <Ilosc><xsl:value-of select="product_quantity"/></Ilosc>
          </PozycjaDokHandlowego>
        </xsl:for-each>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
