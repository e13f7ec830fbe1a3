// Stand-in for the CUDLR remote debug console: in place of its web server, the host hands it typed
// lines. It finds the game's [Command] methods by reflection and runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace CUDLR
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
		public string m_command, m_help;
		public bool m_isDevCommand;
		public bool login { get; set; }
		public CommandAttribute(string command, string help, bool isDevCommand = false)
		{
			m_command = command;
			m_help = help;
			m_isDevCommand = isDevCommand;
		}
	}

	/// <summary>The console's object in the scene; lines reach it only while one is loaded.</summary>
	public class Server : MonoBehaviour
	{
		public static Server Instance { get; private set; }
		void Awake() { Instance = this; }
		void OnDestroy() { if (Instance == this) Instance = null; }
	}

	public static class Console
	{
		static List<(CommandAttribute attr, MethodInfo method)> s_commands;

		static List<(CommandAttribute, MethodInfo)> Commands
		{
			get
			{
				if (s_commands == null)
					s_commands = AppDomain.CurrentDomain.GetAssemblies()
						.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(CommandAttribute).Assembly.GetName().Name))
						.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
						.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						.SelectMany(m => m.GetCustomAttributes<CommandAttribute>().Select(a => (a, m)))
						.ToList();
				return s_commands;
			}
		}

		/// <summary>Runs the command whose text is the longest start of the line; the words after it are its
		/// arguments. Gives the console's own answer, or "" when a command ran (its output is logged).</summary>
		public static string Run(string line)
		{
			line = line.Trim();
			if (line == "help")
				return string.Join("\n", Commands.Select(c => c.Item1.m_command + ": " + c.Item1.m_help));
			var match = Commands
				.Where(c => line == c.Item1.m_command || line.StartsWith(c.Item1.m_command + " ", StringComparison.Ordinal))
				.OrderByDescending(c => c.Item1.m_command.Length)
				.FirstOrDefault();
			if (match.Item2 == null) return "Command not found: " + line + " (type help for the list)";
			string[] args = line.Substring(match.Item1.m_command.Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				match.Item2.Invoke(null, match.Item2.GetParameters().Length == 0 ? null : new object[] { args });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return "";
		}
	}
}
