<%@ WebService Language="C#" CodeBehind="ConexaoItau.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoItau" %>
