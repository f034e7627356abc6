<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Towary_Import (table Towary): a Produkt row from the remote instance into
     a Towar, found by Kod or added. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:template match="/Produkt">
    <Towar Key="Kod">
      <Kod><xsl:value-of select="Kod"/></Kod>
      <Nazwa><xsl:value-of select="Nazwa"/></Nazwa>
    </Towar>
  </xsl:template>
</xsl:stylesheet>
