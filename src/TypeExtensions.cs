/*
 * Decides which filter operators suit a CLR type. Every non-null type gets equality, types a
 * string can be assigned to get text operators, and numeric or DateTime-assignable types get
 * ordering operators. Numeric types are recognised by their TypeCode after unwrapping Nullable<T>.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace PriteRia
{
    public static class TypeExtensions
    {
        /// <summary>A list of the applicable filter operators for a CLR type node</summary>
        internal static IEnumerable<FilterOperator> ApplicableFilterOperators(this Type source)
        {    
            if (source != null)
            {
                 yield return FilterOperator.IsEqualTo;
                 yield return FilterOperator.IsNotEqualTo;

                // Filter operators only for string fields
                  if (source.IsAssignableFrom(typeof(string)))
                  {
                    yield return FilterOperator.StartsWith;
                    yield return FilterOperator.Contains;
                    yield return FilterOperator.EndsWith;
                  }

                // Filter operators only for comparable fields
                  if (source.IsNumericType() || source.IsAssignableFrom(typeof(DateTime)) )
                  {
                      yield return FilterOperator.IsLessThan;
                      yield return FilterOperator.IsGreaterThanOrEqualTo;
                      yield return FilterOperator.IsGreaterThan;
                      yield return FilterOperator.IsLessThanOrEqualTo;
                  }
            }
        }

        internal static bool IsNumericType(this Type type)
        {
          return GetNumericTypeKind(type) != 0;
        }

        internal static int GetNumericTypeKind(this Type type)
        {
          type = GetNonNullableType(type);
          // Checked first because GetTypeCode reports an enum by its underlying type, so an
          // int-backed enum would otherwise count as numeric.
          if (type.IsEnum)
            return 0;
          // Kinds: 1 for Char and floating-point or decimal types, 2 for signed integers, 3 for
          // unsigned; int? unwraps to Int32 and gives 2, string gives 0.
          switch (Type.GetTypeCode(type))
          {
            case TypeCode.Char:
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                return 1;
            case TypeCode.SByte:
            case TypeCode.Int16:
            case TypeCode.Int32:
            case TypeCode.Int64:
                return 2;
            case TypeCode.Byte:
            case TypeCode.UInt16:
            case TypeCode.UInt32:
            case TypeCode.UInt64:
                return 3;
          }
          return 0;
        }

        internal static Type GetNonNullableType(this Type type)
        {
          return IsNullableType(type) ? type.GetGenericArguments()[0] : type;
        }

        internal static bool IsNullableType(this Type type)
        {
          return ((type.IsGenericType) && (type.GetGenericTypeDefinition() == typeof(Nullable<>)));
        }
    }
}
