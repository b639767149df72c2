using System.Diagnostics;
using System.IO.Pipes;
using System.Reflection;

namespace Raldero.InterCom.Server;

/// <summary>
/// A service of this program on a named pipe: the pipe is named after the service's ID and this
/// process, so every running program that offers the service can be found (see
/// Client.ClientBase). Each call runs on its own thread and is handed to the method marked with
/// the <see cref="PipeActionAttribute"/> of the action's name.
/// </summary>
public abstract class ServerBase
{
    public abstract string ServiceName { get; }

    public abstract string ServiceVersion { get; }

    private readonly string PipeName;

    protected ServerBase(string ID)
    {
        PipeName = ID + "." + Environment.ProcessId;
        // the first pipe is there when the constructor returns, so clients find the service at once
        var Pipe = NewPipe();
        new Thread(() => Listen(Pipe)) { IsBackground = true, Name = PipeName }.Start();
    }

    private NamedPipeServerStream NewPipe() => new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, System.IO.Pipes.PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

    private void Listen(NamedPipeServerStream Pipe)
    {
        while (true)
        {
            Pipe.WaitForConnection();
            var Connected = Pipe;
            Pipe = NewPipe();
            Task.Run(() => Dispatch(Connected));
        }
    }

    private void Dispatch(NamedPipeServerStream Stream)
    {
        using var Pipe = new ComProxy(Stream);
        try
        {
            string Action = Pipe.ReadMessage();
            string Version = Pipe.ReadMessage();
            var Method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.GetCustomAttribute<PipeActionAttribute>() is PipeActionAttribute Attribute && Attribute.Name == Action);
            if (Method == null)
                return;
            Method.Invoke(this, Method.GetParameters().Select(x => x.ParameterType == typeof(ComProxy) ? (object)Pipe : Version).ToArray());
            if (OperatingSystem.IsWindows() && Stream.IsConnected)
                Stream.WaitForPipeDrain();
        }
        catch (Exception ex)
        {
            // a failed call ends that call only; the service goes on
            Trace.TraceError($"{ServiceName}: {ex}");
        }
    }
}
