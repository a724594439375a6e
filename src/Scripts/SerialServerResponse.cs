// Antwort des Aktivierungsservers: der Wert ist der Zahlencode {"code":n}, den serial.php schickt.
// None = noch keine Antwort (Anfrage laeuft).
public enum SerialServerResponse
{
	None = 0,
	OK = 1,
	InvalidSerial = 2,
	TooManyRegistrations = 3,
	InternalError = 4
}
