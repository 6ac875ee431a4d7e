package sample;

public class Greeter {
    public String greet(String who) {
        return "Hello, " + who;
    }
}
