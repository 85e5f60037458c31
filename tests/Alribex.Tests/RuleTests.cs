/*
 * Exercises the tray program's rule classes directly in the test process, with no child process:
 * language files, the OpenVR paths file, the event registry and the update answer parser. Each
 * test builds its own inputs, mostly temporary files, and checks the parsed fields or the file as
 * rewritten.
 */
using Alribex;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The rules under the tray program's jobs, called in this process.
/// </summary>
public class RuleTests
{
    [Theory]
    [InlineData("config/english.json")]
    [InlineData("config/cn_simple.json")]
    public void LanguageFileFillsEveryText(string file)
    {
        // Reads the language file from the built program's folder, found by walking up to the
        // solution, so the test checks the files that are actually shipped.
        Language language = new Language(Path.Combine(Child.Repository("Alribex/bin/Debug/net48"), file));
        language.ReadConfig();

        // Every public field of Language is expected to be a string; the cast in the next
        // assertion throws for any other type, and the count pins the number of texts so that a
        // new field needs an entry in both files.
        FieldInfo[] texts = typeof(Language).GetFields();
        Assert.Equal(34, texts.Length);
        Assert.All(texts, field => Assert.False(string.IsNullOrEmpty((string)field.GetValue(language)), field.Name));
    }

    [Fact]
    public void MissingLanguageFileThrows()
    {
        // The path is relative to the test's working folder, where no such file exists; the
        // constructor alone does not throw, only ReadConfig does.
        Assert.Throws<FileNotFoundException>(() => new Language("config/none.json").ReadConfig());
    }

    [Fact]
    public void OpenVrPathsWithoutDriversGetTheArray()
    {
        // The file starts with a runtime array and no external_drivers key, so ReadConfig must add
        // that key holding one entry, the driver folder under this process's
        // Application.StartupPath, and leave runtime untouched.
        string paths = Path.GetTempFileName();
        File.WriteAllText(paths, "{\"runtime\":[\"/steamvr\"]}");

        new OpenVRPath(paths).ReadConfig();

        JObject written = JObject.Parse(File.ReadAllText(paths));
        Assert.Equal(new[] { Path.Combine(Application.StartupPath, "driver") }, written["external_drivers"].Values<string>());
        Assert.Equal("/steamvr", (string)written["runtime"][0]);
    }

    [Fact]
    public void EventReachesListenersUntilRemoved()
    {
        // Trace: dispatch 1 reaches both listeners in the order they were added ("first1second1"),
        // dispatch 2 reaches only second after first is removed ("second2"), and dispatch 3
        // reaches nobody.
        string heard = "";
        ValrevioEventHandler first = args => heard += "first" + args[0];
        ValrevioEventHandler second = args => heard += "second" + args[0];
        ValrevioEvent.EventListen(VALREVIOEventType.AlriBex_Update_Events, first);
        ValrevioEvent.EventListen(VALREVIOEventType.AlriBex_Update_Events, second);
        ValrevioEvent.EventDispatch(VALREVIOEventType.AlriBex_Update_Events, 1);
        ValrevioEvent.EventRemove(VALREVIOEventType.AlriBex_Update_Events, first);
        ValrevioEvent.EventDispatch(VALREVIOEventType.AlriBex_Update_Events, 2);
        ValrevioEvent.EventRemove(VALREVIOEventType.AlriBex_Update_Events, second);
        ValrevioEvent.EventDispatch(VALREVIOEventType.AlriBex_Update_Events, 3);

        Assert.Equal("first1second1second2", heard);
    }

    [Fact]
    public void UpdateAnswerWithoutVersionThrows()
    {
        // Only the first array element is read; the second, with main_version 9, is ignored. A
        // missing version_data comes back as null, while a missing main_version makes the
        // constructor throw.
        CheckUpdateMessage message = new CheckUpdateMessage("[{\"main_version\":1,\"second_version\":2,\"download_address\":\"x\"},{\"main_version\":9}]");
        Assert.Equal(new object[] { 1, 2, null, "x" }, new object[] { message.main_version, message.second_version, message.version_data, message.download_address });
        Assert.ThrowsAny<Exception>(() => new CheckUpdateMessage("[{\"second_version\":2}]"));
    }
}
