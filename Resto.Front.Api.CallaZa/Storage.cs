/*
 * Holds one object of type T in memory and mirrors it to a JSON file in the plugin's data storage
 * directory. The constructor loads the file, or starts a new T when the file is absent or
 * deserializes to null, and then writes it straight back. GetData returns the held instance
 * itself, so changes reach the file only on the next Save. RemoveAllData swaps in a fresh T and
 * saves it.
 */
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Remoting.Contexts;

namespace Resto.Front.Api.CallaZa
{
    public class Storage<T> where T : class, new()
    {
        private string filename;
        private T data;
        private object lock_obj = new object();

        public Storage(string filename)
        {
            this.filename = filename;
            var file_path = Path.Combine(PluginContext.Integration.GetDataStorageDirectoryPath(), filename);
            if (!File.Exists(file_path))
            {

                data = new T();
            }
            else
            {
                data = JsonConvert.DeserializeObject<T>(File.ReadAllText(file_path));
                // A file holding the JSON literal null, or empty text, deserializes to null, so a
                // fresh T is used.
                if (data == null)
                {
                    data = new T();
                }
            }

            // Saving at once means the file exists after the first construction, even when it was
            // absent.
            Save();
        }
        public void Save()
        {
            // The lock makes concurrent Save calls write the file one at a time; it does not cover
            // reads or changes to data.
            lock (lock_obj)
            {
                File.WriteAllText(Path.Combine(PluginContext.Integration.GetDataStorageDirectoryPath(), filename), JsonConvert.SerializeObject(data));
            }
        }
        public void RemoveAllData()
        {
            data = new T();
            Save();
        }
        public T GetData()
        {
            return data;
        }
    }
}
