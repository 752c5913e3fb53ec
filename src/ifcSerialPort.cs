/*
 * Wraps a serial port for COM clients. The constructor hooks DataReceived so each arrival is read
 * in full, raised raw through OnReceiving, decoded with the port's Encoding, logged with a "< "
 * prefix and raised as TextReceived. Sent text is logged with "> " only after Write succeeds.
 * Calls routed through Try report failures through errors and Error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace IFCPort;

public class DataStreamEventArgs : EventArgs { public byte[] Data; }

public delegate void TextHandler(string text);
public delegate void DataStreamHandler(DataStreamEventArgs e);

// COM serial port
[ComVisible(true)]
[ComSourceInterfaces(typeof(IifcSerialPortEvents))]
public class ifcSerialPort : SerialPort, IifcSerialPort
{
    readonly List<string> errors = new(), log = new();

    public event TextHandler TextReceived, Error;
    public event DataStreamHandler OnReceiving;

    public ifcSerialPort() => DataReceived += (s, e) => Try(() =>
    {
        var data = new byte[BytesToRead];
        Read(data, 0, data.Length);
        OnReceiving?.Invoke(new DataStreamEventArgs { Data = data });
        var text = Encoding.GetString(data);
        lock (log) log.Add("< " + text);
        TextReceived?.Invoke(text);
    });

    public string Port => PortName;
    public bool HasError => errors.Count > 0;
    public string[] Errors => errors.ToArray();

    public new string[] GetPortNames() => SerialPort.GetPortNames();
    public void Initialize(string port) => Initialize(port, BaudRate);
    /// <summary>
    /// Closes first because SerialPort rejects a PortName change on an open port; the new settings
    /// apply at the next OpenConn.
    /// </summary>
    public void Initialize(string port, int baudRate) { Close(); PortName = port; BaudRate = baudRate; }
    public bool OpenConn() => Try(Open);
    public bool OpenConn(string port, int baudRate) { Initialize(port, baudRate); return OpenConn(); }
    public void CloseConn() => Close();
    public bool ResetConn() { Close(); return OpenConn(); }
    public void Send(string text) { if (Try(() => Write(text))) lock (log) log.Add("> " + text); }
    public void ClearErrors() => errors.Clear();
    public void ShowCommLog() { lock (log) log.ForEach(Console.WriteLine); }

    /// <summary>
    /// Returns true if the action completes; on any exception it stores the message for HasError
    /// and Errors, raises Error, and returns false.
    /// </summary>
    bool Try(Action action)
    {
        try { action(); return true; }
        catch (Exception e) { errors.Add(e.Message); Error?.Invoke(e.Message); return false; }
    }
}
