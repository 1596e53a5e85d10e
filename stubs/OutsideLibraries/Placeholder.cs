namespace System.Monads { }
