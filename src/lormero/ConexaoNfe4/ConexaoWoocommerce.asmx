<%@ WebService Language="C#" CodeBehind="ConexaoWoocommerce.cs" Class="lormero.ConexaoNfe4.ConexaoWoocommerce" %>
