// A call with no argument: pause and resume actions, death and server callbacks.
public delegate void MyDelegate();
