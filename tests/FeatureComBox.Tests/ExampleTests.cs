/*
 * Drives the program's entry point through new, write and read commands on temporary files,
 * checking that each returns 0 and that an edited lamp lifetime survives the trip through an empty
 * luminaire file.
 */
using System.IO;
using Xunit;

/// <summary>
/// The example's start: a new configuration, edited, written to a luminaire file and read back.
/// </summary>
public class ExampleTests
{
    [Fact]
    public void EditedConfigurationComesBackFromTheLuminaireFile()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string config = Path.Combine(folder, "combox.xml");
        string luminaire = Path.Combine(folder, "luminaire.txt");
        string readBack = Path.Combine(folder, "read.xml");
        File.WriteAllText(luminaire, "");

        Assert.Equal(0, Program.Main(new[] { "new", config }));
        // The edit only takes effect if new writes exactly this zero element, otherwise the final
        // assertion fails.
        File.WriteAllText(config, File.ReadAllText(config).Replace("<LampLifeTime>0</LampLifeTime>", "<LampLifeTime>120000</LampLifeTime>"));
        Assert.Equal(0, Program.Main(new[] { "write", luminaire, config }));
        Assert.Equal(0, Program.Main(new[] { "read", luminaire, readBack }));

        Assert.Contains("<LampLifeTime>120000</LampLifeTime>", File.ReadAllText(readBack));
    }
}
