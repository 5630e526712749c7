/*
 * Provides levelled console logging. Each method joins its arguments with ", ", writes "null" for
 * null entries and sends the result to UnityEngine.Debug.Log. Because of the Conditional
 * attribute, calls to these methods are compiled out, argument evaluation included, unless the
 * named conditional symbol is defined. Debug is gated only by m_enableDebug. Each other method
 * prints only when its own level is at or above m_Level.
 */
using System;
using System.Text;
using System.Diagnostics;

using Object = UnityEngine.Object;

public class Logs
{
    /// <summary>
    /// Higher numbers mean more severe, and filtering compares these values against m_Level.
    /// </summary>
    public enum Level
    {
        Info = 1,
        Log = 2,
        Warning = 3,
        Error = 4,
    }
    /// <summary>
    /// This is off by default, so Debug prints nothing even in builds where the calls are compiled
    /// in.
    /// </summary>
    public static bool m_enableDebug = false;
    /// <summary>
    /// With the default of Log, Info calls are dropped while Log, Warning and Error print. Setting
    /// this to Error leaves only Error.
    /// </summary>
    public static Level m_Level = Level.Log;

    [Conditional("FENRATRA_DEBUG")]
    public static void Debug(params object[] msgs)
    {
        if (m_enableDebug == false)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        int index = 0;
        foreach (object msg in msgs)
        {
            if (index != 0)
                sb.Append(", ");
            // A null entry is written as the word null rather than calling ToString on it.
            if (msg == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append(msg.ToString());
            }
            ++index;
        }
        UnityEngine.Debug.Log(sb.ToString());
    }

    [Conditional("FENRATRA_DEBUG")]
    public static void Info(params object[] msgs)
    {
        // Info passes only when m_Level is Info itself.
        if (m_Level > Level.Info)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        int index = 0;
        foreach (object msg in msgs)
        {
            if (index != 0)
                sb.Append(", ");
            if (msg == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append(msg.ToString());
            }
            ++index;
        }
        UnityEngine.Debug.Log(sb.ToString());
    }

    [Conditional("FENRATRA_DEBUG")]
    public static void Log(params object[] msgs)
    {
        if (m_Level > Level.Log)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        int index = 0;
        foreach (object msg in msgs)
        {
            if (index != 0)
                sb.Append(", ");
            if (msg == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append(msg.ToString());
            }
            ++index;
        }
        UnityEngine.Debug.Log(sb.ToString());
    }

    [Conditional("FENRATRA_DEBUG")]
    public static void Warning(params object[] msgs)
    {
        if (m_Level > Level.Warning)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        int index = 0;
        foreach (object msg in msgs)
        {
            if (index != 0)
                sb.Append(", ");
            if (msg == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append(msg.ToString());
            }
            ++index;
        }
        // Warnings go through Debug.Log rather than Debug.LogWarning, so only the text prefix
        // marks them.
        UnityEngine.Debug.Log("~~## Warning ##~~" + sb.ToString());
    }

    [Conditional("FENRATRA_DEBUG")]
    public static void Error(params object[] msgs)
    {
        // Error is skipped only if m_Level holds a value above 4, which no named member has.
        if (m_Level > Level.Error)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        int index = 0;
        foreach (object msg in msgs)
        {
            if (index != 0)
                sb.Append(", ");
            if (msg == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append(msg.ToString());
            }
            ++index;
        }
        UnityEngine.Debug.Log("~~## ERROR ##~~" + sb.ToString());
    }
}
