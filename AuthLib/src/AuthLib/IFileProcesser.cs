/*
 * Contract for checking whether a file or a string has a valid format.
 */
using System.Resources;

namespace AuthLib
{
    public interface IFileProcesser
    {
        bool validFormatFile(string filePath);
        bool validFormatString(string data);
    }
}
