package sample;

public class Counter {
    private int value;

    public int next() {
        value = value + 1;
        return value;
    }
}
