<%@ WebService Language="C#" CodeBehind="ConexaoNuvemShop.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoNuvemShop" %>
