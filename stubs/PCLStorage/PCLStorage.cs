// Stand-in for PCLStorage, which is not served: reads real files through System.IO.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public interface IFile
    {
        Task<string> ReadAllTextAsync();
    }

    public interface IFileSystem
    {
        Task<IFile> GetFileFromPathAsync(string path);
    }

    public class FileSystem : IFileSystem
    {
        private static readonly FileSystem _current = new FileSystem();

        public static IFileSystem Current { get { return _current; } }

        public Task<IFile> GetFileFromPathAsync(string path)
        {
            IFile file = File.Exists(path) ? new LocalFile(path) : null;
            return Task.FromResult(file);
        }

        private class LocalFile : IFile
        {
            private readonly string _path;

            public LocalFile(string path)
            {
                _path = path;
            }

            /// <summary>
            /// The file is read on the calling thread and a finished task is returned, where
            /// PCLStorage reads it asynchronously.
            /// </summary>
            public Task<string> ReadAllTextAsync()
            {
                return Task.FromResult(File.ReadAllText(_path));
            }
        }
    }
}
