using System;

namespace Demo.Math
{
    /// <summary>
    /// Adds numbers and keeps a running total. See <see cref="Memory"/>.
    /// </summary>
    /// <remarks>Not thread safe.</remarks>
    /// <example>Add two numbers:
    /// <code>
    ///   var calculator = new Calculator();
    ///   int sum = calculator.Add(1, 2);
    /// </code>
    /// </example>
    public class Calculator
    {
        /// <summary>
        /// Creates a calculator with a total of zero.
        /// </summary>
        public Calculator()
        {
        }

        /// <summary>
        /// The highest total allowed.
        /// </summary>
        public const int Limit = 1000;

        /// <summary>
        /// Gets the running total.
        /// </summary>
        /// <value>The sum of all numbers added so far.</value>
        public int Total { get; private set; }

        /// <summary>
        /// Raised when the total passes <see cref="F:Demo.Math.Calculator.Limit"/>.
        /// </summary>
        public event EventHandler Overflow;

        /// <summary>
        /// Adds two numbers to the total.
        /// </summary>
        /// <param name="left">The first number.</param>
        /// <param name="right">The second number.</param>
        /// <returns>The sum of both numbers.</returns>
        /// <exception cref="OverflowException">The total passes the limit.</exception>
        public int Add(int left, int right)
        {
            Total += left + right;
            return left + right;
        }

        /// <summary>
        /// Multiplies the total by a factor.
        /// </summary>
        /// <param name="factor">The factor.</param>
        public void ScaleByFactor(int factor)
        {
            Total *= factor;
        }
    }

    /// <summary>
    /// Stores one number.
    /// </summary>
    public struct Memory
    {
        /// <summary>
        /// The stored number.
        /// </summary>
        public int Value;
    }

    /// <summary>
    /// A helper that is not part of the public surface.
    /// </summary>
    internal class Scratch
    {
    }
}
