<?xml version="1.0" encoding="utf-8"?>
<!-- Plain report stylesheet: every element of the report as a nested list with its attributes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/">
    <html><body><xsl:apply-templates select="*" /></body></html>
  </xsl:template>
  <xsl:template match="*">
    <ul><li><b><xsl:value-of select="name()" /></b>
      <xsl:for-each select="@*"> <xsl:value-of select="name()" />=<xsl:value-of select="." /></xsl:for-each>
      <xsl:value-of select="text()" />
      <xsl:apply-templates select="*" /></li></ul>
  </xsl:template>
</xsl:stylesheet>
