<?xml version="1.0" encoding="utf-8"?>
<!-- Integrator definition Presta_Products_Upload (table Towary): a product as the shop's product (its
     id in the shop for an update), in the shop's Home category (2), named in language 1; a new product
     with its features, a new one or one whose images changed with its pictures shown on the net (the
     first is the default). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:def="urn:soneta:defxml" def:table="Towary">
  <xsl:param name="EXTERNAL_PARAM_ExternalSystem"/>
  <xsl:param name="EXTERNAL_PARAM_ActionName"/>
  <xsl:template match="/Towar">
    <product>
      <guid><xsl:value-of select="@Guid"/></guid>
      <xsl:if test="$EXTERNAL_PARAM_ActionName != 'Add'">
        <id><xsl:value-of select="RelacjaZewn[@SystemZewn = $EXTERNAL_PARAM_ExternalSystem]"/></id>
      </xsl:if>
      <reference><xsl:value-of select="Kod"/></reference>
      <ean13><xsl:value-of select="EAN"/></ean13>
      <active>1</active>
      <name><language id="1"><xsl:value-of select="Nazwa"/></language></name>
      <associations>
        <categories><category><id>2</id></category></categories>
        <xsl:if test="$EXTERNAL_PARAM_ActionName = 'Add'">
          <product_features>
            <xsl:for-each select="Cecha">
              <product_feature><name><xsl:value-of select="@Nazwa"/></name><value><xsl:value-of select="."/></value></product_feature>
            </xsl:for-each>
          </product_features>
        </xsl:if>
        <xsl:if test="$EXTERNAL_PARAM_ActionName = 'Add' or $EXTERNAL_PARAM_ActionName = 'UpdateImages'">
          <images>
            <xsl:for-each select="Zalaczniki">
              <image><Base64EncodedData><xsl:value-of select="Data"/></Base64EncodedData><Default><xsl:value-of select="position() = 1"/></Default></image>
            </xsl:for-each>
          </images>
        </xsl:if>
      </associations>
    </product>
  </xsl:template>
</xsl:stylesheet>
