<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_AttributeDefs_Upload (table FeatureDefs): a feature definition as the
     shop's product feature, named in language 1. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="FeatureDefs">
  <xsl:template match="/*">
    <product_feature>
      <guid><xsl:value-of select="@Guid"/></guid>
      <name><language id="1"><xsl:value-of select="Name"/></language></name>
    </product_feature>
  </xsl:template>
</xsl:stylesheet>
