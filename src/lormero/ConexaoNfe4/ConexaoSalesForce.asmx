<%@ WebService Language="C#" CodeBehind="ConexaoSalesForce.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoSalesForce" %>
