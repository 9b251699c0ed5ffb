// Test double of the Windows print spooler (System.Printing, absent under Mono): a machine with no printers installed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Printing
{
    public enum EnumeratedPrintQueueTypes
    {
        Local,
        Connections,
    }

    public abstract class PrintSystemObject : IDisposable
    {
        public virtual string Name { get; protected set; }

        /// <summary>
        /// Dispose does nothing, so using blocks around these objects free nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class PrintDriver : PrintSystemObject
    {
    }

    public class PrintQueue : PrintSystemObject
    {
        /// <summary>
        /// Each queue gets its own driver object, whose Name stays null because no code here sets
        /// it.
        /// </summary>
        public PrintDriver QueueDriver { get; } = new PrintDriver();
    }

    public class PrintQueueCollection : PrintSystemObject, IEnumerable<PrintQueue>
    {
        /// <summary>
        /// Each enumeration builds a new empty list, so a loop over any queue collection runs zero
        /// times.
        /// </summary>
        public virtual IEnumerator<PrintQueue> GetEnumerator() => new List<PrintQueue>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PrintServer : PrintSystemObject
    {
        /// <summary>
        /// The flags argument is ignored; the returned collection is empty whatever types are asked
        /// for.
        /// </summary>
        public PrintQueueCollection GetPrintQueues(EnumeratedPrintQueueTypes[] enumerationFlag) => new PrintQueueCollection();

        /// <summary>
        /// Every lookup throws, even for an empty or null name; the message is the given name
        /// followed by " is not installed".
        /// </summary>
        public virtual PrintQueue GetPrintQueue(string printQueueName) => throw new PrintQueueException(printQueueName);
    }

    public class LocalPrintServer : PrintServer
    {
    }

    public class PrintQueueException : Exception
    {
        public PrintQueueException(string printQueueName) : base($"{printQueueName} is not installed")
        {
        }
    }
}
