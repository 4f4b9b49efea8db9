public delegate void delegateMethod();
