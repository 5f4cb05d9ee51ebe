/*
 * Turns a lambda such as p => p.FarmerId into the name of the member or method it refers to, so
 * SQL can name columns through properties instead of literal strings. Each public overload checks
 * for null and hands the lambda body to a private resolver. The resolver reads the name from a
 * member access, a method call or a conversion that wraps either one. The extension forms never
 * read their instance argument; it only fixes T.
 */
using System;
using System.Linq.Expressions;

namespace Garrafen.Core
{
    public static class StaticReflection
    {
        public static string GetMemberName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            return GetMemberName(expression);
        }

        public static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            if (expression == null)
            {
                // A null lambda raises ArgumentException, the same type raised for an unsupported
                // expression shape.
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetMemberName(expression.Body);
        }

        public static string GetMemberName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetMemberName(expression);
        }

        public static string GetMemberName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetMemberName(expression.Body);
        }

        private static string GetMemberName(Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            // A reference-type property such as a string needs no boxing, so it arrives here as a
            // plain member access.
            if (expression is MemberExpression)
            {
                var memberExpression = (MemberExpression) expression;
                return memberExpression.Member.Name;
            }

            // Reached by Action lambdas such as p => p.Save(), and yields the method name.
            if (expression is MethodCallExpression)
            {
                var methodCallExpression = (MethodCallExpression) expression;
                return methodCallExpression.Method.Name;
            }

            // A value-type property such as a Guid is boxed to object, so the body is
            // Convert(p.FarmerId) and the name lies in its operand.
            if (expression is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression) expression;
                return GetMemberName(unaryExpression);
            }

            // Any other shape, such as a constant or an arithmetic expression, is rejected.
            throw new ArgumentException("Invalid expression");
        }

        private static string GetMemberName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression)
            {
                var methodExpression = (MethodCallExpression) unaryExpression.Operand;
                return methodExpression.Method.Name;
            }

            // An operand that is neither a method call nor a member access makes this cast throw
            // InvalidCastException.
            return ((MemberExpression) unaryExpression.Operand).Member.Name;
        }
    }
}
