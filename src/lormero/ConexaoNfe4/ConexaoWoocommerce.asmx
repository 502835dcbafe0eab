<%@ WebService Language="C#" CodeBehind="ConexaoWoocommerce.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoWoocommerce" %>
