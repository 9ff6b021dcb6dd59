/*
 * Checks three small helpers. xSafeStack reads from the top and returns the default value instead
 * of failing when it is empty or out of range. xEnumerator walks an array. xEnum indexes an enum's
 * values in ascending value order rather than declaration order.
 */
using System;
using Xunit;

namespace Velvero.Tests {
    public class ContainerTests {
        /// <summary>
        /// The members are declared out of value order so that value ordering shows: Green(1) is
        /// index 0, Red(2) is index 1 and Blue(3) is index 2.
        /// </summary>
        enum eColor { Red = 2, Green = 1, Blue = 3 }

        [Fact]
        public void SafeStackReadsFromTheTop() {
            xSafeStack<int> Stack = new xSafeStack<int>();
            // Popping an empty stack gives 0, the default for int.
            Assert.Equal(0, Stack.Pop());
            Stack.Push(1);
            Stack.Push(2);
            // Values lists the top item first, so pushing 1 then 2 gives {2, 1}.
            Assert.Equal(new[] { 2, 1 }, Stack.Values);

            Stack.Push(3);

            Assert.Equal(new[] { 3, 2, 1 }, Stack.Values);
            Assert.Equal(3, Stack.Get(0));
            Assert.Equal(1, Stack[2]);
            // Index 3 lies past the three items and gives 0.
            Assert.Equal(0, Stack[3]);
            Assert.Equal(3, Stack.Pop());
            Assert.Equal(2, Stack.Count);
            Stack.Clear();
            Assert.Empty(Stack.Values);
        }

        [Fact]
        public void EnumeratorWalksTheArrayOnce() {
            xEnumerator<string> Enumerator = new xEnumerator<string>(new[] { "a", "b" });
            // Current throws before the first MoveNext, just as it does after the end.
            Assert.Throws<InvalidOperationException>(() => Enumerator.Current);
            Assert.True(Enumerator.MoveNext());
            Assert.Equal("a", Enumerator.Current);
            Assert.True(Enumerator.MoveNext());
            Assert.False(Enumerator.MoveNext());
            Assert.False(Enumerator.MoveNext());
            Assert.Throws<InvalidOperationException>(() => Enumerator.Current);
            Enumerator.Reset();
            Assert.True(Enumerator.MoveNext());
            Assert.Equal("a", Enumerator.Current);
        }

        [Fact]
        public void EnumIndexesFollowTheValues() {
            Assert.Equal(3, xEnum<eColor>.GetSize());
            Assert.Equal(eColor.Green, xEnum<eColor>.GetValue(0));
            Assert.Equal(1, xEnum<eColor>.GetIndex(eColor.Red));
            // A value the enum does not define gets index -1.
            Assert.Equal(-1, xEnum<eColor>.GetIndex((eColor)9));
        }
    }
}
