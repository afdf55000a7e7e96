// Stands in for MATLAB, the host that loads the assembly and calls DllInterfaceFunctions and
// EFRMatlabFunctions: it loads the file set named on the command line through each of them and,
// where LoadFiles returns 0, prints what the queries return.
using System;
using System.Linq;
using System.Threading.Tasks;
using Event_File_Reader_7_2;

static class Program
{
    static void Main(string[] files)
    {
        if (files.Length == 0)
        {
            Console.WriteLine("Usage: MatlabExample <file.NLE | file.DF1 ...>");
            return;
        }
        QueryDllInterfaceFunctions(files);
        QueryEFRMatlabFunctions(files);
    }

    // As a host does, each class is queried only after its LoadFiles has returned 0.
    static void QueryDllInterfaceFunctions(string[] files)
    {
        Console.WriteLine("DllInterfaceFunctions");
        DllInterfaceFunctions.WriteFileLoaded += (sender, e) => Console.WriteLine("WriteFileLoaded: file " + e.number);
        int status = DllInterfaceFunctions.LoadFiles(files);
        Console.WriteLine("LoadFiles: " + status + " " + DllInterfaceFunctions.GetErrorAsString(status));
        if (status != 0)
        {
            return;
        }
        int count = 0;
        DllInterfaceFunctions.GetNumberOfRecords(ref count);
        Console.WriteLine("Number of records: " + count);
        string[] record = new string[6];
        for (int i = 0; i < count; i++)
        {
            DllInterfaceFunctions.GetIndexedRecord(i, record);
            Console.WriteLine(string.Join(" | ", record));
        }
        string header = null;
        DllInterfaceFunctions.GetHeader(ref header);
        Console.WriteLine("Header: " + header);
        float[] values = new float[100];
        DllInterfaceFunctions.GetFileEventValues(ref values);
        Console.WriteLine("File event values: " + string.Join(", ", values.TakeWhile(v => v != 0)));
    }

    static void QueryEFRMatlabFunctions(string[] files)
    {
        Console.WriteLine("EFRMatlabFunctions");
        var matlab = new EFRMatlabFunctions();
        matlab.Initialize();
        matlab.WriteFileLoaded += (sender, e) => Console.WriteLine("WriteFileLoaded: file " + e.number);
        // Creating the form installs the Windows Forms synchronization context on this thread, so
        // the load is awaited from a thread without it, as a host with no message loop would.
        int status = Task.Run(() => matlab.LoadFiles(files)).Result;
        Console.WriteLine("LoadFiles: " + status + " " + matlab.GetErrorAsString(status));
        if (status != 0)
        {
            return;
        }
        int count = matlab.GetNumberOfRecords();
        Console.WriteLine("Number of records: " + count);
        for (int i = 0; i < count; i++)
        {
            Console.WriteLine(string.Join(" | ", matlab.GetIndexedRecord(i)));
        }
        Console.WriteLine("Header: " + matlab.GetHeader());
        Console.WriteLine("File event values: " + string.Join(", ", matlab.GetFileEventValues().TakeWhile(v => v != 0)));
    }
}
