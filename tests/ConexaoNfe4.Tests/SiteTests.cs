/*
 * Runs the started site's Conexao service end to end through Soap. The tests cover unzipping a
 * label and deleting the unpacked files, reporting the site certificate and TLS protocol, and
 * reading the client certificate from a folder or reporting why it can't. A last test checks that
 * a wrong token faults several methods before they act. Each test passes local paths to the site,
 * so the site must see the test machine's file system.
 */
using System.IO.Compression;

namespace ConexaoNfe4.Tests;

public class SiteTests
{
    [Fact]
    public void Descompactar_returns_the_label_text_and_removes_both_files()
    {
        // A fresh temporary folder keeps each run's zip and output apart.
        var pasta = Directory.CreateTempSubdirectory().FullName;
        var zip = Path.Combine(pasta, "etiqueta.zip");
        // The inner usings close each entry's stream before the next entry is created, since a zip
        // being created allows only one open entry. The outer using writes the archive out before
        // the site reads it.
        using (var arquivo = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            using (var w = new StreamWriter(arquivo.CreateEntry("controle.pdf").Open())) w.Write("%PDF");
            using (var w = new StreamWriter(arquivo.CreateEntry("Etiqueta de envio.txt").Open())) w.Write("^XA etiqueta 42 ^XZ");
        }
        var destino = Path.Combine(pasta, "saida");

        var texto = Soap.Text("Conexao", "Descompactar", ("Token", Soap.Token), ("Origem", zip), ("Destino", destino));

        // The result is the text entry's content. Both unpacked files must be gone afterwards.
        Assert.Equal("^XA etiqueta 42 ^XZ", texto);
        Assert.False(File.Exists(Path.Combine(destino, "controle.pdf")));
        Assert.False(File.Exists(Path.Combine(destino, "Etiqueta de envio.txt")));
    }

    [Fact]
    public void Certificado_returns_the_site_certificate_and_TLS_the_protocol()
    {
        Assert.Contains("CN=LORMERO", Soap.Text("Conexao", "Certificado"));
        Assert.Equal("Tls12", Soap.Text("Conexao", "TLS"));
    }

    [Fact]
    public void RetornaCertificadoNomeString_opens_the_client_certificate_or_returns_the_error()
    {
        // Left empty, so the lookup there fails and the returned error text must name
        // CERTIFICADO.PFX.
        var pasta = Directory.CreateTempSubdirectory().FullName;

        Assert.Contains("CN=CLIENTE", Soap.Text("Conexao", "RetornaCertificadoNomeString", ("Token", Soap.Token), ("caminho", Site.Certificados)));
        Assert.Contains("CERTIFICADO.PFX", Soap.Text("Conexao", "RetornaCertificadoNomeString", ("Token", Soap.Token), ("caminho", pasta)));
    }

    [Fact]
    public void A_wrong_token_faults()
    {
        var fault = Assert.Throws<SoapFault>(() => Soap.Call("Conexao", "AutorizacaoParam",
            ("Token", "errado"), ("strURL", "http://127.0.0.1:1/"), ("XML", "")));
        Assert.Contains("Token Invalido.", fault.Message);
        var pasta = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(pasta, "controle.pdf"), "%PDF");
        Assert.Contains("Token Invalido.", Assert.Throws<SoapFault>(() => Soap.Call("Conexao", "Descompactar",
            ("Token", "errado"), ("Origem", Path.Combine(pasta, "etiqueta.zip")), ("Destino", pasta))).Message);
        // The file still exists, so Descompactar rejected the token before touching the
        // destination.
        Assert.True(File.Exists(Path.Combine(pasta, "controle.pdf")));
        Assert.Contains("Token Invalido.", Assert.Throws<SoapFault>(() => Soap.Call("Conexao", "RetornaCertificadoNomeString",
            ("Token", "errado"), ("caminho", Site.Certificados))).Message);
        Assert.Contains("Token Invalido.", Assert.Throws<SoapFault>(() => Soap.Call("Conexao", "RecepcaoEventoDestinatario",
            ("Token", "errado"), ("soapEnv", ""))).Message);
    }
}
