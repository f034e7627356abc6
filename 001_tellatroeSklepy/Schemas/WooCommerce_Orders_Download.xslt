<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_Orders_Download (table DokHandlowe): each shop order becomes a
     customer order document with its items (goods found by code = SKU) and its relation to the
     shop's order. The document's Guid is made from the order id, so a second download updates the
     same document. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="DokHandlowe">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:template match="/">
    <Rows>
      <xsl:for-each select="*/Order">
        <xsl:variable name="guid" select="concat('00000000-0000-0000-0001-', substring(concat('000000000000', id), string-length(id) + 1))"/>
        <DokumentHandlowy Guid="{$guid}">
          <Numer><xsl:value-of select="concat($EXTERNAL_PARAM_ExternalSystem, '/', number)"/></Numer>
          <Kategoria>ZamowienieOdbiorcy</Kategoria>
          <StatusZewn><xsl:value-of select="status"/></StatusZewn>
        </DokumentHandlowy>
        <RelacjaZewn Table="RelacjeZewn" Key="ZapisZewn ZapisTabela SystemZewn">
          <SystemZewn Key="Symbol"><Symbol><xsl:value-of select="$EXTERNAL_PARAM_ExternalSystem"/></Symbol></SystemZewn>
          <ZapisTabela>DokHandlowe</ZapisTabela>
          <Zapis><xsl:value-of select="$guid"/></Zapis>
          <ZapisZewn><xsl:value-of select="id"/></ZapisZewn>
        </RelacjaZewn>
        <xsl:for-each select="line_items/OrderLineItem">
          <PozycjaDokHandlowego Table="PozycjeDokHan" Guid="{concat('00000000-0000-0000-0002-', substring(concat('000000000000', id), string-length(id) + 1))}">
            <Dokument Guid="{$guid}"/>
            <Towar Key="Kod"><Kod><xsl:value-of select="sku"/></Kod></Towar>
            <Ilosc><xsl:value-of select="quantity"/></Ilosc>
          </PozycjaDokHandlowego>
        </xsl:for-each>
      </xsl:for-each>
    </Rows>
  </xsl:template>
</xsl:stylesheet>
