<%@ WebService Language="C#" CodeBehind="ConexaoBB.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoBB" %>
