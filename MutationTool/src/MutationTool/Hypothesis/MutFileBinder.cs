using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MutationTool.MutationManager;

namespace MutationTool.Hypothesis
{
    /// <summary>
    /// Binder for reading saved mutation data (.mut): admits only the types such a file holds
    /// (MutFileContentClass or a bare mutant dictionary, DiagnosticMutant and the framework types
    /// of their fields) and refuses any other type with a SerializationException.
    /// </summary>
    public class MutFileBinder : SerializationBinder
    {
        static readonly Type[] admitted = { typeof(MutFileContentClass), typeof(DiagnosticMutant), typeof(StoringTypes),
            typeof(string), typeof(bool), typeof(TimeSpan),
            typeof(Dictionary<,>), typeof(KeyValuePair<,>),
            EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition(),
            EqualityComparer<DiagnosticMutant>.Default.GetType().GetGenericTypeDefinition() };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !admits(type))
                throw new SerializationException("Type " + typeName + " is not allowed in mutation data.");
            return type;
        }

        static bool admits(Type type)
        {
            if (type.IsGenericType)
                return admitted.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(admits);
            return admitted.Contains(type);
        }
    }
}
