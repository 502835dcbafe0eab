<%@ WebService Language="C#" CodeBehind="ConexaovTex.asmx.cs" Class="lormero.ConexaoNfe4.ConexaovTex" %>
