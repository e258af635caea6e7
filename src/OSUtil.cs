/*
 * Works out the host operating system from the "os.name" system property and caches it in a static
 * field, so later checks skip the lookup. isWindows, isLinux and isMac each compare getOS's cached
 * value with one constant of the nested OS enumeration. An unrecognised name throws a
 * RuntimeException and leaves the cache empty, so every later call repeats the lookup and throws
 * again. translate rewrites forward slashes in a path to the platform's separator character.
 */
using System;
using System.Text;
using java.lang;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.intuit.cg.fs.common
{
    public class OSUtil
        : System.Object
    {
        
        /// <summary>
        /// Null until getOS first succeeds, then holds the detected constant.
        /// </summary>
        private static global::com.intuit.cg.fs.common.OSUtil.OS os;
        
        [LineNumberTable(11)]
        public static bool isWindows()
        {
            return global::com.intuit.cg.fs.common.OSUtil.getOS().equals(global::com.intuit.cg.fs.common.OSUtil.OS.WINDOWS);
        }
        
        [LineNumberTable(new byte[] { 159, 168, 135, 198, 112, 142, 140, 142, 140, 142, 204, 159, 
            6 })]
        public static global::com.intuit.cg.fs.common.OSUtil.OS getOS()
        {
            if (global::com.intuit.cg.fs.common.OSUtil.os != null)
            {
                return global::com.intuit.cg.fs.common.OSUtil.os;
            }
            // Lower-casing allows substring matches regardless of case: "Windows 11" contains
            // "windows" and "Mac OS X" contains "mac os". The checks run in order, so a name
            // containing "linux" is taken as Linux first.
            string os_name = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.System.getProperty("os.name"));
            if (global::java.lang.String.instancehelper_indexOf(os_name, "linux") != -1)
            {
                global::com.intuit.cg.fs.common.OSUtil.os = global::com.intuit.cg.fs.common.OSUtil.OS.LINUX;
            }
            else if (global::java.lang.String.instancehelper_indexOf(os_name, "windows") != -1)
            {
                global::com.intuit.cg.fs.common.OSUtil.os = global::com.intuit.cg.fs.common.OSUtil.OS.WINDOWS;
            }
            else if (global::java.lang.String.instancehelper_indexOf(os_name, "mac os") != -1)
            {
                global::com.intuit.cg.fs.common.OSUtil.os = global::com.intuit.cg.fs.common.OSUtil.OS.MAC_OS;
            }
            else
            {
                string msg = new global::java.lang.StringBuilder().append("Unsupported OS: ").append(os_name).toString();
                throw new global::java.lang.RuntimeException(msg);
            }
            return global::com.intuit.cg.fs.common.OSUtil.os;
        }
        
        [LineNumberTable(5)]
        public OSUtil()
        {
        }
        
        [LineNumberTable(16)]
        public static bool isLinux()
        {
            return global::com.intuit.cg.fs.common.OSUtil.getOS().equals(global::com.intuit.cg.fs.common.OSUtil.OS.LINUX);
        }
        
        [LineNumberTable(21)]
        public static bool isMac()
        {
            return global::com.intuit.cg.fs.common.OSUtil.getOS().equals(global::com.intuit.cg.fs.common.OSUtil.OS.MAC_OS);
        }
        
        [LineNumberTable(new byte[] { 4, 99, 136, 142 })]
        public static string translate(string path)
        {
            // 47 is the character '/'. On a platform whose separator is '\\', "a/b/c" becomes
            // "a\\b\\c"; where the separator is already '/', the path is returned unchanged.
            int sep = 47;
            if (global::java.io.File.separatorChar != sep)
            {
                path = global::java.lang.String.instancehelper_replace(path, (char)sep, global::java.io.File.separatorChar);
            }
            return path;
        }
        
        /// <summary>
        /// The three supported systems, kept as a Java-style enumeration whose names and ordinals
        /// (WINDOWS 0, LINUX 1, MAC_OS 2) match the __Enum values below.
        /// </summary>
        [InnerClass((string)null, Modifiers.Final | Modifiers.Static | Modifiers.Enum | Modifiers.Public)]
        [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Super | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/intuit/cg/fs/common/OSUtil$OS;>;")]
        [Serializable]
        public sealed class OS
            : global::java.lang.Enum
        {
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.intuit.cg.fs.common.OSUtil.OS windowsOs;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.intuit.cg.fs.common.OSUtil.OS linuxOs;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static global::com.intuit.cg.fs.common.OSUtil.OS macOs;
            
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static global::com.intuit.cg.fs.common.OSUtil.OS[] allValues;
            
            [LineNumberTable(new byte[] { 14, 31, 17 })]
            static OS()
            {
                // Each constant is created once, in ordinal order, and allValues lists them in
                // that same order for values().
                windowsOs = new global::com.intuit.cg.fs.common.OSUtil.OS("WINDOWS", 0);
                linuxOs = new global::com.intuit.cg.fs.common.OSUtil.OS("LINUX", 1);
                macOs = new global::com.intuit.cg.fs.common.OSUtil.OS("MAC_OS", 2);
                global::com.intuit.cg.fs.common.OSUtil.OS.allValues = new global::com.intuit.cg.fs.common.OSUtil.OS[3] { windowsOs, linuxOs, macOs };
            }
            
            [LineNumberTable(62)]
            [Signature("()V")]
            private OS(string name, int ordinal)
                : base(name, ordinal)
            {
                global::System.GC.KeepAlive((object)this);
            }
            
            [LineNumberTable(62)]
            public static global::com.intuit.cg.fs.common.OSUtil.OS[] values()
            {
                // Returns a copy, so callers that change the array cannot alter the stored
                // constants.
                return (global::com.intuit.cg.fs.common.OSUtil.OS[])global::com.intuit.cg.fs.common.OSUtil.OS.allValues.Clone();
            }
            
            [LineNumberTable(62)]
            public static global::com.intuit.cg.fs.common.OSUtil.OS valueOf(string name)
            {
                // Matches the exact constant name, such as "MAC_OS"; per java.lang.Enum.valueOf,
                // an unknown name raises IllegalArgumentException.
                return (global::com.intuit.cg.fs.common.OSUtil.OS)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::com.intuit.cg.fs.common.OSUtil.OS>.Value, name);
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.intuit.cg.fs.common.OSUtil.OS WINDOWS
            {
                [HideFromJava]
                get { return global::com.intuit.cg.fs.common.OSUtil.OS.windowsOs; }
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.intuit.cg.fs.common.OSUtil.OS LINUX
            {
                [HideFromJava]
                get { return global::com.intuit.cg.fs.common.OSUtil.OS.linuxOs; }
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static global::com.intuit.cg.fs.common.OSUtil.OS MAC_OS
            {
                [HideFromJava]
                get { return global::com.intuit.cg.fs.common.OSUtil.OS.macOs; }
            }
            
            [Serializable]
            [HideFromJava]
            public enum __Enum
            {
                WINDOWS = 0, 
                LINUX = 1, 
                MAC_OS = 2, 
            }
        }
    }
}
