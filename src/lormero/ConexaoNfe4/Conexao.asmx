<%@ WebService Language="C#" CodeBehind="Conexao.asmx.cs" Class="lormero.ConexaoNfe4.Conexao" %>
