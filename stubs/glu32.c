/* Stand-in for Windows' glu32.dll: every glu* call the program makes goes unchanged to Debian's
   libGLU, which this library links. */
