// Renamed.class is made from this file with the names iF and dO patched to the keywords if and do,
// which no Java compiler accepts but a class file may hold.
public class Renamed {
    int iF;

    int dO() {
        return iF;
    }
}
