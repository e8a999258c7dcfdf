// Substituto de DrateVio.Virtual.OpenAccess (biblioteca do fornecedor), com só o EnumHelper que o
// código chama.
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace DrateVio.Virtual.OpenAccess
{
    public static class EnumHelper
    {
        /// <summary>
        /// O membro do enum cujo nome XML ([XmlEnum]) é o valor dado, por exemplo 1 → "1".
        /// </summary>
        public static T EnumValueOf<T>(int pValor)
        {
            foreach (var campo in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var nomeXml = campo.GetCustomAttribute<XmlEnumAttribute>()?.Name ?? campo.Name;
                if (nomeXml == pValor.ToString()) return (T)campo.GetValue(null);
            }
            throw new ArgumentException(string.Format("Valor {0} não corresponde a nenhum membro de {1}.", pValor, typeof(T).Name));
        }
    }
}
