/*
 * Attribute that names a static validator as 'Namespace.Type.Method' and runs it on a value.
 * IsValid resolves the type and method by reflection on every call and requires a bool return and
 * exactly one parameter. That parameter's type must equal the value's runtime type exactly, and
 * the method is invoked with no target. Signature mismatches throw ArgumentException rather than
 * returning false.
 */
using System;
using System.Reflection;

namespace BattleTech.Templating {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class ValidationBinding : Attribute {

        private readonly string validationLookup;

        public ValidationBinding(string validationLookup) {
            this.validationLookup = validationLookup;
        }

        public bool IsValid(object value) {
            // For 'App.Checks.IsPositive', the last '.' splits off 'IsPositive' as the method and
            // 'App.Checks' as the type name. The type is looked up case-insensitively, and the
            // lookup throws if the type is not found.
            int ind = validationLookup.LastIndexOf(".");
            string fname = validationLookup.Substring(ind + 1);
            Type validatorType = Type.GetType(validationLookup.Replace("." + fname, ""), throwOnError: true, ignoreCase: true);
            MethodInfo methodInfo = validatorType.GetMethod(fname);
            if (methodInfo.ReturnType != typeof(bool)) {
                throw new ArgumentException(string.Format("Validator functions must return a boolean: {0}", validationLookup));
            }

            ParameterInfo[] validationProps = methodInfo.GetParameters();
            if (validationProps.Length != 1) {
                throw new ArgumentException("Validator fucnction needs to take exactly one parameter.");
            }

            Type functionParameterType = validationProps[0].ParameterType;
            Type valueType = value.GetType();
            if(functionParameterType != valueType) {
                throw new ArgumentException(string.Format("Incoming type {0} must match validator type {1}", valueType, functionParameterType));
            }

            bool isValid = (bool)methodInfo.Invoke(null, new object[] { value });
            return isValid;
        }
    }
}
