/* Stand-in for Microsoft's msvcrt.dll: memset, all the program calls from it, is libc's, which this
   library links. */
