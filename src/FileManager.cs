/*
 * Loads a character's action data as UTF-8 lines from data/<lower-cased enum name>.txt under the
 * application's base directory, so CHARA.KAEDE reads data/kaede.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Vanguard
{
    public static class FileManager
    {
        public enum CHARA
        {
            ABSTRACT, ERI, KAEDE, SAKI
        }

        public static List<String> loadActionData(CHARA pChara)
        {
            String path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", pChara.ToString().ToLower() + ".txt");

            return new List<String>(File.ReadAllLines(path, Encoding.UTF8));
        }
    }
}
