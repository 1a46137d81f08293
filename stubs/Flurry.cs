// Stand-in for the Flurry analytics plugin, an analytics service that is not rebuilt: it prints
// what it would send.
using System;

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
        void LogEvent(string eventName);
    }

    public abstract class MonoSingleton<T> where T : MonoSingleton<T>, new()
    {
        static T instance;
        public static T Instance => instance ??= new T();
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public void SetLogLevel(LogLevel level) => Console.WriteLine("Flurry: log level " + level);
        public void StartSession(string iosApiKey, string androidApiKey) => Console.WriteLine("Flurry: session started");
        public void LogEvent(string eventName) => Console.WriteLine("Flurry: event " + eventName);
    }
}
