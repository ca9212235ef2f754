using System.Globalization;
using Microsoft.Win32;

namespace Poliedros
{
    /// <summary>
    /// Una clave de HKEY_CURRENT_USER donde se guardan los ajustes del diálogo.
    /// </summary>
    internal sealed class Registro
    {
        readonly RegistryKey clave;

        // Abre la clave, o la crea si aún no existe.
        public Registro(string nombre)
        {
            clave = Registry.CurrentUser.CreateSubKey(nombre);
        }

        // Lanza una excepción si el valor no existe.
        public int LeerEntero(string nombre)
        {
            return (int)clave.GetValue(nombre);
        }

        public double LeerReal(string nombre, double porDefecto)
        {
            object valor = clave.GetValue(nombre);
            return valor == null ? porDefecto : double.Parse((string)valor, CultureInfo.InvariantCulture);
        }

        public void EscribirDato(string nombre, int valor)
        {
            clave.SetValue(nombre, valor, RegistryValueKind.DWord);
        }

        // El registro no guarda reales: se guarda su texto.
        public void EscribirDato(string nombre, double valor)
        {
            clave.SetValue(nombre, valor.ToString("R", CultureInfo.InvariantCulture), RegistryValueKind.String);
        }
    }
}
