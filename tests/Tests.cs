/*
 * Echo test: socat's pipe loops written bytes back through a pseudo-terminal, and opening a
 * missing device must fail and record an error.
 */
#:project ../src/IFCPort.csproj
using System.Collections.Concurrent;
using IFCPort;

var socat = System.Diagnostics.Process.Start("socat", "pty,link=/tmp/ttyT0 pipe");
// Gives socat time to create the link before opening.
Thread.Sleep(1000);
int passed = 0, failed = 0;
void Check(bool ok) { if (ok) passed++; else failed++; }

var port = new ifcSerialPort();
var got = new BlockingCollection<string>();
port.TextReceived += got.Add;
Check(port.OpenConn("/tmp/ttyT0", 9600));
port.Send("ping");
Check(got.TryTake(out var text, 5000) && text == "ping");
Check(!port.OpenConn("/tmp/none", 9600) && port.HasError);
socat.Kill();
Console.WriteLine($"{passed} passed, {failed} failed");
// A nonzero exit code means some check failed.
return failed;
