<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition WooCommerce_AttributeDefs_Upload (table FeatureDefs): a feature of the
     products as a global attribute of the shop, with the values of its dictionary as terms. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="FeatureDefs">
  <xsl:template match="/FeatureDefinition">
    <ProductAttribute>
      <Guid><xsl:value-of select="@Guid"/></Guid>
      <name><xsl:value-of select="Name"/></name>
      <Terms>
        <xsl:for-each select="Slownik"><ProductAttributeTerm><name><xsl:value-of select="Value"/></name></ProductAttributeTerm></xsl:for-each>
      </Terms>
    </ProductAttribute>
  </xsl:template>
</xsl:stylesheet>
