<%@ WebService Language="C#" CodeBehind="ConexaoAnyMarket.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoAnyMarket" %>
