/*
 * Holds five Spanish text constants for directory categories; being const, they are read through
 * the class name without creating an instance.
 */
namespace Fenmerio.Views.Directory
{
    public class DirectoryType
    {
        public const string DIRECTORY = "Directorio de Oficinas";
        public const string PARENT = "Estudiantes y Comunidad";
        public const string TEACHER = "Comunicaciones Oficiales";
        public const string EMERGENCY = "Manejo de Emergencias";
        public const string ADOPT = "Apoya el DE";

        /// <summary>
        /// Empty constructor; instances carry no state.
        /// </summary>
        public DirectoryType()
        {
        }
    }
}
