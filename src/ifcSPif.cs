/*
 * Declares the COM contracts for a serial port wrapper. One is a dual interface that clients call
 * to initialize, open, send over, reset and close a port and to read its errors. The other is a
 * dispatch-only callback interface that carries text, error and DataStreamEventArgs notifications.
 * Registered clients bind to the fixed GUIDs and DispIds.
 */
using System.Runtime.InteropServices;

namespace IFCPort
{
    // Interface events for the COM serial port
    [Guid("DA310569-9D55-49FC-ABED-F297FFFE5C37")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IifcSerialPortEvents
    {
        /// <summary>
        /// Being dispatch-only, these members are reached solely through IDispatch by DispId, so
        /// the IDs must stay unchanged.
        /// </summary>
        [DispId(1)]
        void TextReceived(string text);

        [DispId(2)]
        void Error(string text);

        [DispId(3)]
        void OnReceiving(DataStreamEventArgs e);
    }



    // Interface for COM serial port
    [Guid("3623741E-9831-4C13-BDE2-B6F791348DD5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IifcSerialPort
    {
        // Properties
        [DispId(1)]
        string Port { get; }

        [DispId(2)]
        int BaudRate { get; }

        [DispId(3)]
        bool IsOpen { get; }

        // Methods
        [DispId(4)]
        bool OpenConn();

        [DispId(5)]
        void CloseConn();

        [DispId(6)]
        string[] GetPortNames();

        [DispId(8)]
        void Send(string text);

        [DispId(9)]
        void Initialize(string port);

        /// <summary>
        /// Overloads need separate DispIds because IDispatch gives each member exactly one ID.
        /// </summary>
        [DispId(10)]
        void Initialize(string port, int baudRate);

        [DispId(11)]
        bool HasError { get; }

        [DispId(12)]
        string[] Errors { get; }

        [DispId(13)]
        void ClearErrors();

        [DispId(14)]
        void ShowCommLog();

        [DispId(15)]
        bool OpenConn(string port, int baudRate);

        [DispId(16)]
        bool ResetConn();

        [DispId(17)]
        void Dispose();
    }
}
