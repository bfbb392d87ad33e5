/*
 * Runs Programa.Main with the console sent to a StringWriter, and puts the old writer back in the
 * finally block even if Main throws. It then checks for exit code 0 and for the key lines of one
 * printed run, and that no "Logged:" line appears.
 */
using System;
using System.IO;
using Xunit;

public class EjemploTest
{
    [Fact]
    public void TheExamplePlaysARunToTheResultsScreen()
    {
        var salida = new StringWriter();
        TextWriter consola = Console.Out;
        Console.SetOut(salida);
        int codigo;
        try { codigo = Programa.Main(); }
        finally { Console.SetOut(consola); }
        string texto = salida.ToString();
        Assert.Equal(0, codigo);
        Assert.Contains("lights: 5 of 5 on", texto);
        Assert.Contains("Power up!", texto);
        Assert.Contains("Completed! x12 Beacons", texto);
        Assert.Contains("Final Gymkhana: 00:03:28", texto);
        Assert.Contains("Time: 00:03:28", texto);
        Assert.Contains("Stars: ***", texto);
        Assert.DoesNotContain("Logged:", texto);
    }
}
