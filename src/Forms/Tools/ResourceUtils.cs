/*
 * Finds an embedded resource in the executing assembly whose manifest name ends with the given id,
 * ignoring case, and opens a stream for it. It returns null when no name matches.
 */
namespace App.Forms.Tools
{
    using System;
    using System.IO;
    using System.Reflection;

    public class ResourceUtils
    {

        /// <summary>
        /// Возвращает managed stream для ресурса
        /// </summary>
        /// <param name="id">Имя ресурса</param>
        /// <returns>managed stream</returns>
        public static Stream GetResource(string id)
        {
            Stream stream = null;

            // Only the assembly that contains this code is searched.
            var assembly = Assembly.GetExecutingAssembly();

            var resources = assembly.GetManifestResourceNames();
            foreach (var name in resources)
            {
                // A suffix match lets callers pass just a file name such as "logo.png" without the
                // namespace prefix. If several names match, the first in manifest order wins.
                if (name.EndsWith(id, StringComparison.OrdinalIgnoreCase))
                {
                    stream = assembly.GetManifestResourceStream(name);
                    break;
                }
            }
            return stream;
        }
    }
}
