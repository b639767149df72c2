<?xml version="1.0" encoding="utf-8"?>
<!-- Shows an XML message (eM@w, or BAMF InGe of any type and version) as HTML: nested tables with one row
     per attribute and element, its name and its value. The program adds the style sheet Emaw-Styles.css. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <html>
      <head>
        <title><xsl:value-of select="local-name(*)"/></title>
      </head>
      <body>
        <h1><xsl:value-of select="local-name(*)"/></h1>
        <xsl:apply-templates select="*" mode="table"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*" mode="table">
    <table>
      <xsl:apply-templates select="@*|*" mode="row"/>
      <xsl:if test="normalize-space(text())">
        <tr><th/><td><xsl:value-of select="normalize-space(text())"/></td></tr>
      </xsl:if>
    </table>
  </xsl:template>

  <xsl:template match="@*" mode="row">
    <tr><th><xsl:value-of select="local-name()"/></th><td><xsl:value-of select="."/></td></tr>
  </xsl:template>

  <xsl:template match="*[* or @*]" mode="row">
    <tr><th><xsl:value-of select="local-name()"/></th><td><xsl:apply-templates select="." mode="table"/></td></tr>
  </xsl:template>

  <xsl:template match="*" mode="row">
    <tr><th><xsl:value-of select="local-name()"/></th><td><xsl:value-of select="."/></td></tr>
  </xsl:template>
</xsl:stylesheet>
