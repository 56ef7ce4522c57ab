/* Stand-in for the hardware key's driver, the native library "Hardware" that CFadeInAndOut asks
   through IsRightDog. The device cannot be had here: the stand-in never finds the key. */
int IsRightDog(void) {
	return 0;
}
