/*
 * The host's part: a small console IAdapter handed to Adapter.Init, a USingleton ticked by
 * Adapter.Update, and the ciphers run on the text given on the command line.
 */
using System;
using System.IO;
using Eldeto;
using Eldeto.Encrypt;

/// <summary>
/// Joins fileName and suffix with nothing between them and reads that path from disk, so a suffix
/// needs its own dot, as in ".txt". Each kind of log goes to the console under its own prefix.
/// </summary>
class ConsoleAdapter : Adapter.IAdapter
{
    long mID = 0;
    public byte[] LoadByte(string fileName, string suffix) { return File.ReadAllBytes(fileName + suffix); }
    public string LoadText(string fileName, string suffix) { return File.ReadAllText(fileName + suffix); }
    public void Log(string log) { Console.WriteLine("log:" + log); }
    public void LogWarning(string log) { Console.WriteLine("warning:" + log); }
    public void LogError(string log) { Console.WriteLine("error:" + log); }
    public void LogExp(string log, Exception exp) { Console.WriteLine("exception:" + log + " " + exp.Message); }
    /// <summary>
    /// Pre-increments from zero, so the first ID handed out is 1.
    /// </summary>
    public long GenID() { return ++mID; }
}

class Clock : USingleton<Clock>
{
    float mTotal = 0;
    protected override void _OnCreate() { Console.WriteLine("clock created"); }
    protected override void _Update(float elapsedSec)
    {
        // The three Update(0.5f) calls in Main print totals of 0.5, 1 and 1.5.
        mTotal += elapsedSec;
        Console.WriteLine("tick " + elapsedSec + "s, total " + mTotal + "s");
    }
}

static class Program
{
    const string KEY = "EXAMPLE_KEY_0123456789_ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    static void Main(string[] args)
    {
        Adapter.Init(new ConsoleAdapter());
        // Reading Instance creates the Clock, which prints "clock created", and from then on each
        // Adapter.Update ticks it.
        var clock = Clock.Instance;
        for (int i = 0; i < 3; i++)
        {
            Adapter.Update(0.5f);
        }

        string text = args.Length > 0 ? args[0] : "hello";
        string md5 = "";
        // Only characters before the first '\0' are hashed, so the appended "\0" marks where the
        // text ends. md5 receives the digest as lower-case hex.
        CSecurity.MD5Encrypt((text + "\0").ToCharArray(), ref md5);
        string encrypted = CSecurity.WebEncrypt(text, KEY);
        Console.WriteLine("text: " + text);
        Console.WriteLine("md5: " + md5);
        Console.WriteLine("encrypted: " + encrypted);
        // Decrypting with the same KEY gives the original text back.
        Console.WriteLine("decrypted: " + CSecurity.WebDecrypt(encrypted, KEY));
    }
}
