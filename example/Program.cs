// The host's part: starts the app on the stand-in platform and passes the typed lines to it.
using System;
using App.Forms;
using Stubs;

var host = new Host(Console.Out);
host.Invoke(() => new FormsApp());
host.Run(Console.In);
