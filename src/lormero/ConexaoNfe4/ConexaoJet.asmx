<%@ WebService Language="C#" CodeBehind="ConexaoJet.asmx.cs" Class="lormero.ConexaoNfe4.ConexaoJet" %>
