// Stand-in for the host IDE platform: reads a line from the console key by key.
using System;
using System.Text;

namespace _3S.ElreVia.Utilities
{
    public static class ConsoleUtils
    {
        public enum ProcessState
        {
            AcceptAndDontProcess,
            AcceptAndEnd,
            RejectAndEnd,
        }

        public static string ReadLine(bool bCancellable, Func<char, bool> acceptChar, bool bMask, Func<StringBuilder, ConsoleKeyInfo, ProcessState> processKey)
        {
            var buffer = new StringBuilder();
            while (true)
            {
                ConsoleKeyInfo key;
                if (Console.IsInputRedirected)
                {
                    int c = Console.In.Read();
                    if (c < 0)
                    {
                        return bCancellable && buffer.Length == 0 ? null : buffer.ToString();
                    }
                    if (c == '\r')
                    {
                        continue;
                    }
                    key = new ConsoleKeyInfo((char)c, c == '\n' ? ConsoleKey.Enter : c == 27 ? ConsoleKey.Escape : 0, false, false, false);
                }
                else
                {
                    key = Console.ReadKey(true);
                }
                if (key.Key == ConsoleKey.Enter)
                {
                    Console.WriteLine();
                    return buffer.ToString();
                }
                if (key.Key == ConsoleKey.Escape && bCancellable)
                {
                    Console.WriteLine();
                    return null;
                }
                ProcessState state = processKey?.Invoke(buffer, key) ?? ProcessState.AcceptAndDontProcess;
                if (state == ProcessState.RejectAndEnd)
                {
                    return buffer.ToString();
                }
                if (state == ProcessState.AcceptAndEnd)
                {
                    return buffer.ToString();
                }
                if (acceptChar == null || acceptChar(key.KeyChar))
                {
                    buffer.Append(key.KeyChar);
                    if (!Console.IsInputRedirected)
                    {
                        Console.Write(bMask ? '*' : key.KeyChar);
                    }
                }
            }
        }
    }
}
