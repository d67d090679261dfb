/*
 * Initializes AppKit, stores the command-line arguments on AppDelegate, then runs the
 * application's event loop.
 */
using AppKit;

namespace Dratanor.ConnectionManager.Mac;

class Program
{
	static void Main(string[] args)
	{
		NSApplication.Init();		
		AppDelegate.CommandLine = args;        
		NSApplication.Main(args);
	}
}
