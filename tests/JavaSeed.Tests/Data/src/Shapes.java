import java.util.ArrayList;
import java.util.List;

public class Shapes<T extends Comparable<T>> {
    public interface Shape {
        double area();
    }

    public enum Color { RED, GREEN, BLUE }

    @Deprecated
    public class Square implements Shape {
        private final double side;
        public Square(double side) { this.side = side; }
        public double area() { return side * side; }
    }

    private final List<T> items = new ArrayList<T>();

    public void add(T item) {
        items.add(item);
    }

    public T max() {
        T best = null;
        for (T t : items) {
            if (best == null || t.compareTo(best) > 0) {
                best = t;
            }
        }
        return best;
    }

    public Shape unit() {
        return new Shape() {
            public double area() { return 1.0; }
        };
    }

    public Color pick(int i) {
        return Color.values()[i % 3];
    }
}
