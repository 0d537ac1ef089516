using System.IO;

namespace ScriptEngine {
    public class ScriptFile {

        private string fileName;
        private string content;

        private bool processed;

        public string FileName {
            get { return fileName; }
        }

        public string Content {
            get { return content; }
        }

        public bool Processed {
            get { return processed; }
            set { processed = value; }
        }

        public static ScriptFile Load(string path) {
            ScriptFile f = new ScriptFile();
            if (File.Exists(path)) {
                f.fileName = path;
            } else {
                // When no file exists at the path, the name falls back to the same path with a
                // "txx" extension; existence of that file is not checked and content is never read
                // here.
                f.fileName = Path.ChangeExtension(path, "txx");
            }

            return f;
        }

    }
}
