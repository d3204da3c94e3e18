<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="kalkulator_macierzy._Default" %>
<!-- #include file="Kalkulator.inc" -->
