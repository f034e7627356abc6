<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Shoper_AttributeDefs_Upload (table FeatureDefs): a feature of products to add to the shop as an attribute (text). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="FeatureDefs" exclude-result-prefixes="def">
  <xsl:template match="/*">
    <AttributeDto>
      <Guid><xsl:value-of select="@Guid"/></Guid>
      <name><xsl:value-of select="Name"/></name>
      <active>true</active>
      <type>0</type>
    </AttributeDto>
  </xsl:template>
</xsl:stylesheet>
