using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ConexaoNfe4.Tests;

/// <summary>Where the started site keeps its files, and what the ERP does to a certificate password.</summary>
public static class Site
{
    public static readonly string Folder = FindFolder();
    public static string Certificados => Path.Combine(Folder, "Certificados");
    public const string SenhaCliente = "<CLIENT_CERTIFICATE_PASSWORD>";
    public const string Sefaz = "http://127.0.0.1:8091/ws/";

    static string FindFolder()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            var site = Path.Combine(dir.FullName, "src", "lormero", "ConexaoNfe4");
            if (Directory.Exists(site)) return site;
        }
        throw new DirectoryNotFoundException("src/lormero/ConexaoNfe4");
    }

    /// <summary>An element in ns whose (name, value) tuples become child elements in ns.</summary>
    public static XElement Xml(XNamespace ns, string name, params object[] content) =>
        new(ns + name, content.Select(c => c is ValueTuple<string, string> t ? new XElement(ns + t.Item1, t.Item2) : c));

    /// <summary>A new 44-digit access key of the state (IBGE code) given.</summary>
    public static string NovaChave(string cUF) => cUF + Random.Shared.NextInt64(10_000_000_000, 99_999_999_999).ToString().PadLeft(42, '0');

    /// <summary>The password as the ERP sends it: 3DES (ECB, PKCS7) under the MD5 of the shared key, in base64.</summary>
    public static string Encrypt(string senha)
    {
        using var tdes = TripleDES.Create();
        var chave = MD5.HashData(Encoding.UTF8.GetBytes("<DECRYPTION_KEY>"));
        tdes.Key = [.. chave, .. chave[..8]]; // the two-key form K1 K2 K1, which OpenSSL takes in 24 bytes
        var bytes = Encoding.UTF8.GetBytes(senha);
        return Convert.ToBase64String(tdes.EncryptEcb(bytes, PaddingMode.PKCS7));
    }
}
